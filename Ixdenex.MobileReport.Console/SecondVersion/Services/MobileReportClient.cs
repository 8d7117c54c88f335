/*
 * Runs SQL requests that arrive over RPC. The request bytes are deserialized into an ActionBase,
 * its command runs inside a transaction, and the resulting DataSet is serialized into the action's
 * response. When the action asks for server-side paging, BuildPagedResponse sorts, searches, pages
 * and sums the first table in memory. Execution errors become a failed response with a sanitized
 * message, errors outside execution make the method return null, and every call logs its elapsed
 * time, command and parameter values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Ixdenex.MobileReport.Abstracts;
using RalriTix.ClientModels;
using Ixdenex.MobileReport.Console.LogService;

namespace Ixdenex.MobileReport.Console.Services
{
    internal class MobileReportClient : IMobileReportClient
    {
        /// <summary>
        /// Returns the serialized response, or null when the request cannot be deserialized or the
        /// response cannot be serialized.
        /// </summary>
        public byte[] InvokeSqlAction(byte[] request)
        {
            DateTime startTime = DateTime.Now;
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Declared outside the try so the outer catch and the finally can log its command; it
            // stays null if deserialization fails, hence the action?. accesses.
            ActionBase action = null;

            try
            {
                action = JsonTools.ByteToObject<ActionBase>(request);

                // A null parameter list means a command without parameters.
                if (action.Request.SqlParameters != null)
                {
                    foreach (SqlParameterBase parameter in action.Request.SqlParameters)
                    {
                        parameters.Add(parameter.ToSqlParameter());
                    }
                }

                IDbTransaction trans = null;
                IDbConnection conn = null;
                try
                {
                    var db = GlobalHelper.GetDBHelper();
                    // conn is kept apart from trans so DestroyTrans can release both in the
                    // finally, whether or not the commit succeeds.
                    trans = db.GetTransaction();
                    conn = trans.Connection;

                    DataSet dataSet = db.ExecuteDataSet(trans, action.Request.Command, parameters.ToArray());
                    // The commit comes before the response is built; if paging throws afterwards,
                    // the Rollback below throws on the committed transaction and that error is
                    // swallowed.
                    trans.Commit();

                    // Only the exact value "server" selects paging; anything else returns the
                    // whole DataSet.
                    if (action.sidePagination == "server")
                    {
                        action.Response = BuildPagedResponse(action, dataSet);
                    }
                    else
                    {
                        action.Response = new ActionResultBase()
                        {
                            Result = JsonTools.ObjectToByte(dataSet).ToList(),
                            ResultState = true
                        };
                    }

                    // Counts the bytes of the serialized result, not the rows.
                    action.Response.ResultTotalLength = action.Response.Result.Count;
                }
                catch (Exception ex)
                {
                    try
                    {
                        if (trans != null)
                        {
                            // Rollback errors are ignored so the original exception is the one
                            // reported.
                            trans.Rollback();
                        }
                    }
                    catch
                    {
                    }

                    action.Response = new ActionResultBase()
                    {
                        Result = null,
                        ResultState = false,
                        Message = "执行操作请求发生错误，错误信息：" + CleanMessage(ex.Message)
                    };
                    LogHelper.WriteErrorLog("执行Sql发生异常:" + action.Request.Command, ex.ToString());
                }
                finally
                {
                    // Runs after both success and failure, releasing the connection and
                    // transaction.
                    GlobalHelper.DestroyTrans(conn, trans);
                }

                return JsonTools.ObjectToByte(action.Response);
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("执行Sql发生未处理异常:" + action?.Request.Command, ex.ToString());
                return null;
            }
            finally
            {
                // Measured in seconds, because TotalSeconds is used.
                double elapsed = DateTime.Now.Subtract(startTime).TotalSeconds;
                // Lists only the parameters converted before any failure.
                string values = string.Join(",", parameters.Select(p => p.Value?.ToString()));
                LogHelper.WriteLog("执行SQL", string.Format("{0} ms {1} {2}", elapsed, action?.Request.Command, values));
            }
        }

        /// <summary>
        /// Works only on Tables[0]; Clone copies the schema without rows, so page ends up holding
        /// only the selected page.
        /// </summary>
        private static ActionResultBase BuildPagedResponse(ActionBase action, DataSet source)
        {
            DataSet page = source.Clone();
            DataView view = source.Tables[0].DefaultView;

            // Sorts only when the column exists; order is appended unchanged, so ordername
            // "amount" with order "desc" gives Sort "amount desc".
            if (!string.IsNullOrEmpty(action.ordername) && view.ToTable().Columns.Contains(action.ordername))
            {
                view.Sort = action.ordername + " " + action.order;
            }

            // Copies the sorted view into a new table whose rows are in sorted order.
            DataTable table = view.ToTable();
            DataRow[] matchedRows;

            // Builds an OR filter over the shown columns. String columns get a LIKE with escaped
            // text; int, decimal and double columns get an equality only when the text parses as a
            // number; other types add nothing. For searchText "12" with name (string) and qty
            // (int), the filter is " name like '%12%'  or  qty = 12 ".
            if (!string.IsNullOrEmpty(action.searchText))
            {
                string filter = "";
                foreach (string column in action.ShowColumnNames)
                {
                    if (!table.Columns.Contains(column))
                    {
                        continue;
                    }

                    string condition = "";
                    Type columnType = table.Columns[column].DataType;
                    if (columnType == typeof(string))
                    {
                        condition = " " + column + " like '%" + EscapeLikeValue(action.searchText) + "%' ";
                    }
                    else if (columnType == typeof(int) || columnType == typeof(decimal) || columnType == typeof(double))
                    {
                        int intValue;
                        decimal decimalValue;
                        // The raw search text is placed in the filter, not the parsed value.
                        if (int.TryParse(action.searchText, out intValue) || decimal.TryParse(action.searchText, out decimalValue))
                        {
                            condition = " " + column + " = " + action.searchText;
                        }
                    }

                    if (!string.IsNullOrEmpty(condition))
                    {
                        if (!string.IsNullOrEmpty(filter))
                        {
                            filter += " or ";
                        }
                        filter += condition;
                    }
                }

                // If no column produced a condition, filter is empty and Select returns every row.
                matchedRows = table.Select(filter);
            }
            else
            {
                matchedRows = table.AsEnumerable().ToArray();
            }

            int totalRows = matchedRows.Length;
            // totalRows counts every match before paging. With 45 matches, offset 40 and limit 20,
            // the page holds 5 rows and DataRows is 45.
            DataRow[] pageRows = matchedRows.Skip(action.offset).Take(action.limit).ToArray();

            foreach (DataRow row in pageRows)
            {
                DataRow newRow = page.Tables[0].NewRow();
                // Values are copied into a new row of the cloned table, because a DataRow belongs
                // to the table it came from.
                newRow.ItemArray = (object[])row.ItemArray.Clone();
                page.Tables[0].Rows.Add(newRow);
            }

            List<object> totalFooter = null;
            List<object> pageFooter = null;

            // The footers stay null when nothing matched or no sum columns were requested; missing
            // columns add no footer item.
            if (matchedRows.Length > 0 && action.SumColumnNames != null && action.SumColumnNames.Length > 0)
            {
                totalFooter = new List<object>();
                pageFooter = new List<object>();

                foreach (string column in action.SumColumnNames)
                {
                    if (!table.Columns.Contains(column))
                    {
                        continue;
                    }

                    // The total footer sums all matched rows; the page footer sums only the rows
                    // on this page.
                    totalFooter.Add(FooterItem(column, SumColumn(matchedRows, column)));
                    pageFooter.Add(FooterItem(column, SumColumn(pageRows, column)));
                }
            }

            return new ActionResultBase()
            {
                Result = JsonTools.ObjectToByte(page).ToList(),
                DataRows = totalRows,
                TotalFooterSum = totalFooter,
                PageFooterSum = pageFooter,
                ResultState = true
            };
        }

        /// <summary>
        /// Skips DBNull values and parses each value's text with decimal.Parse under the current
        /// culture, so non-numeric text throws. Values 2, null and 3.5 sum to 5.5.
        /// </summary>
        private static decimal SumColumn(IEnumerable<DataRow> rows, string column)
        {
            decimal sum = 0;
            foreach (DataRow row in rows)
            {
                if (row.IsNull(column))
                {
                    continue;
                }
                sum += decimal.Parse(row[column].ToString());
            }
            return sum;
        }

        /// <summary>
        /// Builds a JSON object string by hand with the column name inserted unchanged: ("amount",
        /// 12.5m) gives { "field": "amount", "value":"12.5" }.
        /// </summary>
        private static string FooterItem(string column, decimal value)
        {
            return "{ \"field\": \"" + column + "\", \"value\":\"" + value + "\" }";
        }

        /// <summary>
        /// Wraps *, %, [ and ] in brackets so the DataColumn LIKE expression matches them
        /// literally, and doubles single quotes to keep the quoted literal closed: "50%" becomes
        /// "50[%]" and "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        builder.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        builder.Append("''");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Removes quotes, slashes, backslashes and line breaks before the message goes into the
        /// response text.
        /// </summary>
        private static string CleanMessage(string message)
        {
            return message.Replace("'", "").Replace("/", "").Replace("\\", "").Replace("\"", "").Replace("\r", "").Replace("\n", "");
        }
    }
}
