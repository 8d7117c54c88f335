/*
 * Runs SQL requests sent by the server over the RPC connection against the local database and
 * returns the serialized result. InvokeSqlAction deserializes an ActionBase and runs its command
 * with its parameters inside a transaction from GlobalHelper. It then returns the whole DataSet
 * or, for server-side pagination, filters, sorts, pages and totals the first table in memory.
 * Errors while executing become a failed response with a cleaned message, other errors return
 * null, and every call logs elapsed time, command and parameter values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Tiger.Utility.DbAccess;
using Ixdenex.MobileReport.ClientModels;
using System.Data.SqlClient;
using System.IO.Compression;
using Ixdenex.MobileReport.Abstracts;
using System.Data.Common;
using Ixdenex.MobileReport.Console.LogService;

namespace Ixdenex.MobileReport.Console.Services
{
    /// <summary>
    /// Attached to each RPC client as the IMobileReportClient service; one instance handles calls
    /// from every connection.
    /// </summary>
    class MobileReportClient : IMobileReportClient
    {
        public byte[] InvokeSqlAction(byte[] request)
        {
            DateTime dt1 = DateTime.Now;

            // Declared outside the try so the finally block can log the parameter values even when
            // the call fails.
            List<SqlParameter> parameters = new List<SqlParameter>();
            ActionBase action = null;
            try
            {
                action = JsonTools.ByteToObject<ActionBase>(request);

                // A null parameter list is allowed and runs the command with no parameters.
                if (action.Request.SqlParameters != null)
                {
                    foreach (var p in action.Request.SqlParameters)
                    {
                        parameters.Add(p.ToSqlParameter());
                    }
                }

                IDbTransaction trans = null;
                IDbConnection connection = null;

                try
                {
                    MSSqlDbExecutor db = GlobalHelper.GetDBHelper();
                    // The command runs inside a transaction that is committed right after the
                    // query, before any paging work.
                    trans = db.GetTransaction();

                    DataSet ds = null;

                    connection = trans.Connection;
                    ds = db.ExecuteDataSet(trans, action.Request.Command, parameters.ToArray());

                    trans.Commit();

                    // Only the value server turns on in-memory paging; any other value returns the
                    // full DataSet.
                    if (action.sidePagination == "server")
                    {
                        // Clone copies the schema without rows, so newDs receives only the page's
                        // rows, copied into its first table.
                        DataSet newDs = ds.Clone();

                        DataView dv = ds.Tables[0].DefaultView;

                        // Sorting is applied only when the column exists; order is appended as
                        // given, so ordername Amount with order desc gives the sort expression
                        // Amount desc.
                        if (!string.IsNullOrEmpty(action.ordername) && dv.ToTable().Columns.Contains(action.ordername))
                        {
                            dv.Sort = action.ordername + " " + action.order;
                        }
                        DataRow[] rows = null;
                        int count = 0;

                        // Builds a DataTable.Select filter joined with or across the shown columns
                        // that exist: string columns get a like match with single quotes doubled,
                        // and int, decimal or double columns get an equality match only when the
                        // text parses as a number. Example: searchText 12 over string Name and int
                        // Qty gives Name like '%12%' or Qty = 12.
                        if (!string.IsNullOrEmpty(action.searchText))
                        {
                            string sqlWhere = "";
                            foreach (var columnName in action.ShowColumnNames)
                            {
                                if (dv.ToTable().Columns.Contains(columnName))
                                {
                                    string tmp = "";
                                    if (dv.ToTable().Columns[columnName].DataType == typeof(string))
                                    {
                                        tmp = " " + columnName + " like '%" + action.searchText.Replace("'", "''") + "%' ";
                                    }
                                    else if (dv.ToTable().Columns[columnName].DataType == typeof(int) || dv.ToTable().Columns[columnName].DataType == typeof(decimal) || dv.ToTable().Columns[columnName].DataType == typeof(double))
                                    {
                                        decimal n = 1;
                                        int i = 0;
                                        if (int.TryParse(action.searchText, out i) ||
                                            decimal.TryParse(action.searchText, out n))
                                        {
                                            tmp = " " + columnName + " = " + action.searchText;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(tmp))
                                    {
                                        if (!string.IsNullOrEmpty(sqlWhere))
                                        {
                                            sqlWhere += " or ";
                                        }
                                        sqlWhere += tmp;
                                    }
                                }
                            }
                            // dv.ToTable() yields rows in the view's sort order; if no shown
                            // column qualified, sqlWhere stays empty and Select returns every row.
                            rows = dv.ToTable().Select(sqlWhere);
                            count = rows.Count();
                        }
                        else
                        {
                            // Without a search, count is the full row total, before paging.
                            count = dv.ToTable().Rows.Count;
                            rows = dv.ToTable().AsEnumerable().ToArray();
                        }

                        // offset and limit pick the page, for example 95 rows with offset 90 and
                        // limit 10 yields the last 5 rows while count stays 95.
                        var selectRows = rows.Skip(action.offset).Take(action.limit).ToArray();

                        foreach (var row in selectRows)
                        {
                            var newRow = newDs.Tables[0].NewRow();
                            newRow.ItemArray = (object[])row.ItemArray.Clone();
                            newDs.Tables[0].Rows.Add(newRow);
                        }
                        newDs.Tables[0].NewRow();
                        newDs.Tables[0].NewRow();

                        List<object> footerSum1 = null;
                        List<object> footerSum2 = null;
                        // Footers are built only when rows matched and sum columns are named:
                        // footerSum1 totals all matching rows, footerSum2 only the current page,
                        // and each entry is a small JSON string of field and value.
                        if (rows.Count() > 0 && action.SumColumnNames != null && action.SumColumnNames.Length > 0)
                        {
                            footerSum1 = new List<object>();
                            footerSum2 = new List<object>();

                            foreach (string columnName in action.SumColumnNames)
                            {
                                if (dv.ToTable().Columns.Contains(columnName))
                                {                                    
                                    decimal one = 0;
                                    foreach (DataRow row in rows)
                                    {
                                        if (row.IsNull(columnName)) continue;
                                        // Values pass through ToString and decimal.Parse, so null
                                        // cells are skipped and a non-numeric cell throws, turning
                                        // the whole call into a failed response.
                                        one += decimal.Parse(row[columnName].ToString());
                                    }

                                    footerSum1.Add(@"{ ""field"": """ + columnName + @""", ""value"":""" + one + @""" }");

                                    one = 0;
                                    foreach (DataRow row in selectRows)
                                    {
                                        if (row.IsNull(columnName)) continue;
                                        one += decimal.Parse(row[columnName].ToString());
                                    }
                                    footerSum2.Add(@"{ ""field"": """ + columnName + @""", ""value"":""" + one + @""" }");

                                }
                            }
                        }

                        // DataRows carries the unpaged match count so the caller can work out the
                        // number of pages.
                        action.Response = new ActionResultBase()
                        {
                            Result = JsonTools.ObjectToByte(newDs).ToList(),
                            DataRows = count,
                            TotalFooterSum = footerSum1,
                            PageFooterSum = footerSum2,
                            ResultState = true
                        };
                    }
                    else
                    {
                        action.Response = new ActionResultBase()
                        {
                            Result = JsonTools.ObjectToByte(ds).ToList(),
                            ResultState = true
                        };
                    }
                    // ResultTotalLength is the byte count of the serialized DataSet.
                    action.Response.ResultTotalLength = action.Response.Result.Count;
                }
                catch (Exception exUpdate)
                {
                    // Rollback is attempted only if the transaction was created, and its own
                    // errors are swallowed so the original failure is the one reported.
                    try
                    {
                        if (trans != null)
                        {
                            trans.Rollback();
                        }
                    }
                    catch { }

                    // The message has quotes, slashes, backslashes and line breaks removed before
                    // it is returned.
                    action.Response = new ActionResultBase()
                    {
                        Result = null,
                        ResultState = false,
                        Message = "执行操作请求发生错误，错误信息：" + exUpdate.Message
                        .Replace("'", "")
                        .Replace("/", "")
                        .Replace("\\", "")
                        .Replace("'", "").Replace("\"", "")
                        .Replace("\r", "")
                        .Replace("\n", "")
                    };

                    LogHelper.WriteErrorLog("执行Sql发生异常:" + action.Request.Command, exUpdate.ToString());
                }
                finally
                {
                    // Connection and transaction go to GlobalHelper.DestroyTrans on both the
                    // success and the failure path.
                    GlobalHelper.DestroyTrans(connection, trans);
                }

                return JsonTools.ObjectToByte(action.Response);
            }
            catch (Exception ex)
            {
                // Reached for failures outside the SQL step, such as a request that cannot be
                // deserialized; the caller then gets null instead of a response.
                LogHelper.WriteErrorLog("执行Sql发生未处理异常:" + action?.Request.Command, ex.ToString());
                return null;
            }
            finally
            {
                // Runs for every call, success or failure, logging the elapsed value with the
                // command and the parameter values joined by commas.
                double span = DateTime.Now.Subtract(dt1).TotalSeconds;

                string txtSqlParam = "";
                for (int i = 0; i < parameters.Count; i++)
                {
                    if (i > 0)
                    {
                        txtSqlParam += ",";
                    }
                    txtSqlParam += parameters[i].Value?.ToString();
                }

                LogHelper.WriteLog("执行SQL", $"{span} ms {action?.Request.Command} {txtSqlParam}");
            }
        }
    }
}
