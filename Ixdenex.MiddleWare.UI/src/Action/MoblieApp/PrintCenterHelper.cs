/*
 * Polls the PrintCenterOrder table for rows whose IsPrint is not '1' and passes each one to
 * PrintHelper.PrintCenter. Each row's Ptype prefix picks a numeric print code, which is joined
 * with the product's database number and the server name into one pipe-separated string. Errors in
 * one row or in a whole pass are swallowed, so the loop keeps running.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Ixdenex.MiddleWare.Service.BLL.Communication;

namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    public class PrintCenterHelper
    {


        /// <summary>
        /// The loop has no exit, so this never returns and holds its calling thread for good; start
        /// it on a thread of its own.
        /// </summary>
        public static void PrintSheet()
        {

            int intPrintType = 0;
            string strType = "";

            while (true)
            {
                try
                {
                    // IsPrint<>'1' also leaves out rows whose IsPrint is NULL, since a comparison
                    // with NULL is not true in SQL.
                    string sql = "select Printer,Ptype from PrintCenterOrder where IsPrint<>'1'";
                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // A failure on one row, such as Enum.Parse rejecting the product's
                            // database name, skips only that row.
                            try
                            {
                            string printType = dr["Ptype"].ToString().Trim();
                            // Reset per row, so a Ptype that matches no case is sent with code 0,
                            // not with the previous row's code.
                            intPrintType = 0;
                            // A Ptype shorter than two characters throws here, which skips this
                            // row only.
                            strType = new[] { "标签卡", "住院时价", "住院退费", "检验时价" }.FirstOrDefault(s => printType.StartsWith(s, StringComparison.Ordinal)) ?? printType.Substring(0, 2).Trim();
                            // The longer labels are matched in the array first, because their
                            // two-character prefix matches no case; "标签卡01" gives "标签卡" and 64,
                            // while "单据01" falls back to "单据" and 2.
                            switch (strType)
                            {
                                case "单据":
                                    intPrintType = 2;
                                    break;
                                case "红冲":
                                    intPrintType = 8;
                                    break;
                                case "标签卡":
                                    intPrintType = 64;
                                    break;
                                case "住院时价":
                                    intPrintType = 256;
                                    break;
                                case "住院退费":
                                    intPrintType = 512;
                                    break;
                                case "检验时价":
                                    intPrintType = 1024;
                                    break;
                            }

                            // The payload is "databaseNumber|server|Ptype|code". A server name's
                            // leading "." for the local machine (".", ".\SQLEXPRESS") is sent as
                            // "(Local)"; dots inside a host name or address are kept.
                            PrintHelper.PrintCenter(string.Concat(new object[]
                            {
                                (int)Enum.Parse(typeof(Tiger.Utility.Product.ProductType), GlobalHelper._Global._MiddleWareArgs.Product.DatabaseName),
                                "|",
                                System.Text.RegularExpressions.Regex.Replace(GlobalHelper._Global._MiddleWareArgs.DatabaseServer, @"^\.(?=\\|,|$)", "(Local)"),
                                "|",
                                printType,
                                "|",
                                intPrintType
                            }));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs after every pass, whether it found rows, found none or threw, so the
                    // table is read at most once every 20 seconds.
                    System.Threading.Thread.Sleep(20000);
                }
            }
        }
    }
}
