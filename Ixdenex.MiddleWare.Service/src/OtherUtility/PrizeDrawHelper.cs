/*
 * Sends a member card's sales data to a remote prize endpoint as generated SQL text.
 * PostVipSaleDataToHeadDb runs a parameterised query for the member number. When the result holds
 * six or more tables and tables 1 and 2 yield a base address, it renames tables 3 to 5.
 * DataTableSql then turns each row into a conditional insert or update statement, all appended to
 * one shared StringBuilder. That text is URL-encoded and posted to an address built from the base
 * address, with SqlText doubling single quotes in quoted values.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using System.Security.Cryptography;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class PrizeDrawHelper
    {
        /// <summary>
        /// Returns an anonymous object. It has success false and code 500 for an empty number or a
        /// missing card, and success true with code 200 otherwise, including when nothing was
        /// posted.
        /// </summary>
        public static object PostVipSaleDataToHeadDb(string vipNo)
        {
            if (string.IsNullOrEmpty(vipNo))
            {
                return new { success = false, err_code = 500, err_msg = "会员账号为空" };
            }

            try
            {
                using (var conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    // Sums sales, paid and prize amounts per sale date for the member, joined to
                    // the company name and limited to billtype 6 or below.
                    string sql = @"select mc.sale_date,sum(RealXsMoney) RealXsMoney,sum(ispay)ispay,mc.VipNo,max(b.name)name,sum(prize_money)prize_money
from sl_moneycreditlog mc
inner join pubCom b on mc.ComID=b.comId
where mc.billtype <= 6 and mc.VipNo=@VipNo
group by mc.sale_date,mc.VipNo";

                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, sql,
                        new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@VipNo", vipNo) });
                    StringBuilder sqlsb = new StringBuilder();
                    if (ds != null)
                    {
                        // The else branch applies only when fewer than six tables come back; with
                        // six or more, the method falls through to the success result whether or
                        // not anything was sent.
                        if (ds.Tables.Count >= 6)
                        {
                            string companyName = "";
                            // The address is taken only when table 1's first cell is empty and
                            // table 2's first cell is not; otherwise companyName stays empty and
                            // no request is made.
                            if (ds.Tables[1].Rows.Count > 0 && (ds.Tables[1].Rows[0][0] ?? "").ToString() == "" && ds.Tables[2].Rows.Count > 0 && (ds.Tables[2].Rows[0][0] ?? "").ToString().Length > 0)
                            {
                                companyName = (ds.Tables[2].Rows[0][0] ?? "").ToString();
                            }

                            if (!string.IsNullOrEmpty(companyName))
                            {
                                // These names are the ones DataTableSql switches on. Tables 0 to 2
                                // keep their own names, so their rows add only blank lines to
                                // sqlsb.
                                ds.Tables[3].TableName = "sl_moneycreditlog";
                                ds.Tables[4].TableName = "makecard_To_company";
                                ds.Tables[5].TableName = "vip";

                                // Statements are generated for every table in the set, but only
                                // when makecard_To_company has at least one row.
                                if (ds.Tables["makecard_To_company"].Rows.Count > 0)
                                {
                                    foreach (DataTable table in ds.Tables)
                                    {
                                        DataTableSql(table, sqlsb);
                                    }
                                }

                                if (sqlsb.Length > 0)
                                {
                                    sqlsb.Append("begin try begin transaction ");

                                    string result = "";
                                    companyName = companyName.ToLower();
                                    if (!companyName.StartsWith("http://"))
                                    {
                                        companyName = string.Format("http://{0}", companyName);
                                    }
                                    if (companyName.EndsWith("\\"))
                                    {
                                        companyName = companyName.Replace("\\", "/");
                                    }
                                    if (companyName.EndsWith("//"))
                                    {
                                        companyName = companyName.Replace("//", "/");
                                    }

                                    if (!companyName.EndsWith("/prize"))
                                    {
                                        companyName = string.Concat(companyName, "/prize");
                                    }

                                    if (!companyName.EndsWith("/"))
                                    {
                                        companyName = string.Concat(companyName, "/");
                                    }
                                    companyName = string.Concat(companyName, "ashx/SavePrizeData.ashx");
					// Sends the statements UTF-8 encoded as the single form field jsonStr,
					// URL-encoded so quotes and line breaks survive; the response text is written
					// into result.
					Ixdenex.Global.HttpHelper.PostWebRequest(companyName, string.Concat("jsonStr=", HttpUtility.UrlEncode(sqlsb.ToString())), System.Text.Encoding.UTF8, ref result, false);
                                }
                            }

                        }
                        else if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || (ds.Tables[0].Rows[0][0] ?? "").ToString() == "")
                        {
                            // Reached only when fewer than six tables came back and table 0 is
                            // absent, has no rows, or has an empty first cell.
                            return new { success = false, err_code = 500, err_msg = "没有该会员卡信息，无需保存" };
                        }
                    }

                    return new { err_code = 200, success = true };
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one statement line per row of the given table and appends it to sqlsb. The table
        /// must be a DataTable and sqlsb a StringBuilder, because both are cast without checks.
        /// </summary>
        private static void DataTableSql(object table, object sqlsb)
        {
            string a = "";
            string b = "";
            foreach (DataRow row in ((DataTable)table).Rows)
            {
                // Column and value lists restart for every row, so each statement carries only
                // that row's values.
                a = "";
                b = "";
                foreach (DataColumn col in ((DataTable)table).Columns)
                {
                    // sale_date is left out of both lists, so it is never written to the target
                    // table.
                    if (col.ColumnName == "sale_date")
                    {
                        continue;
                    }
                    // Example: columns classId, amount and day with values A, null and a date give
                    // a = "classId,amount,day" and b = "'A',0,'yyyy-MM-dd'".
                    a = a + (a.Length == 0 ? "" : ",") + col.ColumnName;
                    b = b + (b.Length == 0 ? "" : ",");
                    if (row[col.ColumnName] == System.DBNull.Value)
                    {
                        // Null values become an unquoted 0 whatever the column type.
                        b = b + "0";
                        continue;
                    }
                    if (col.DataType != typeof(DateTime))
                    {
                        b = b + "'" + SqlText(row[col.ColumnName]) + "'";
                        continue;
                    }
                    DateTime c;
                    // Date columns keep only the day part, so any time of day is dropped.
                    c = Convert.ToDateTime(row[col.ColumnName]);
                    b = b + "'" + c.ToString("yyyy-MM-dd") + "'";
                }

                // The table name picks the statement type; any other name appends only the
                // newline.
                string tableName = ((DataTable)table).TableName;
                // makecard_To_company and sl_moneycreditlog rows are inserted only if no row with
                // the same class id, vip number and guid exists. vip rows update the totals,
                // setting null totals to 0, or are inserted when no match exists. The vip number
                // has trailing whitespace trimmed in the existence checks.
                if (tableName == "makecard_To_company")
                {
                    ((StringBuilder)sqlsb).Append(string.Format("if not exists(select 1 from makecard_To_company where classid='{0}' and vipno='{1}' and guid='{2}') insert into makecard_To_company({3}) values ({4})",
                        new object[] { SqlText(row["classId"]), SqlText(row["vipNo"].ToString().TrimEnd(new char[0])), SqlText(row["cardGuid"]), a, b }));
                }
                else if (tableName == "sl_moneycreditlog")
                {
                    ((StringBuilder)sqlsb).Append(string.Format("if not exists(select 1 from sl_moneycreditlog where classId='{0}' and vipno='{1}' and Guid='{2}') INSERT INTO sl_moneycreditlog ({3}) VALUES ({4})",
                        new object[] { SqlText(row["classId"]), SqlText(row["vipno"].ToString().TrimEnd(new char[0])), SqlText(row["Guid"]), a, b }));
                }
                else if (tableName == "vip")
                {
                    ((StringBuilder)sqlsb).Append(string.Format("IF EXISTS (SELECT 1 FROM vip WHERE vipNo='{1}' AND guid='{2}' AND classID='{3}') UPDATE vip SET lastsaledate='{0}',totalsale='{6}',totalsent='{7}',totalscore='{8}',totalpaid='{9}',totalunsent='{10}',ispaid='{11}',lastUpdate=getdate() WHERE vipNo='{13}' AND guid='{14}' AND classID='{15}' ELSE INSERT INTO vip ({4}) VALUES ({5})",
                        new object[] { SqlText(row["lastSaleDate"]), SqlText(row["vipNo"].ToString().TrimEnd(new char[0])), SqlText(row["guid"]), SqlText(row["classID"]), a, b, row["totalSale"] == System.DBNull.Value ? (object)0 : SqlText(row["totalSale"]), row["totalSent"] == System.DBNull.Value ? (object)0 : SqlText(row["totalSent"]), row["totalscore"] == System.DBNull.Value ? (object)0 : SqlText(row["totalscore"]), row["totalPaid"] == System.DBNull.Value ? (object)0 : SqlText(row["totalPaid"]), row["totalUnsent"] == System.DBNull.Value ? (object)0 : SqlText(row["totalUnsent"]), row["ispaid"] == System.DBNull.Value ? (object)0 : SqlText(row["ispaid"]), SqlText(row["lastSaleDate"]), SqlText(row["vipNo"]), SqlText(row["guid"]), SqlText(row["classID"]) }));
                }

                ((StringBuilder)sqlsb).Append(Environment.NewLine);
            }
        }

        private static string SqlText(object value)
        {
            // Null becomes an empty string, and each single quote is doubled, so "it's" becomes
            // "it''s" inside a quoted SQL literal.
            return (value ?? "").ToString().Replace("'", "''");
        }
    }
}
