/*
 * Reads one supplier's item in/out flow records for a date range through a stored procedure and
 * returns them as an array. Each result row is mapped by column position into a
 * W82SupItemInOutFlow, with null checks only on the text columns. An empty supplier number or any
 * exception gives null instead of an array, so callers must tell null apart from an empty array,
 * which means no matching rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ObmeNia.Service;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using RalriTix.Client.Model;
using TelroVo.Service;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class ItemInOutHelper
    {
        public static List<W82ItemInfo> ListItems;

        /// <summary>One slice of the item download (MiddleWareBase.GetItemInfo); its body is not part of this source.</summary>
        public static W82ItemInfo[] GetItemInfo(int itemIndex)
        {
            throw new NotSupportedException("ItemInOutHelper.GetItemInfo");
        }
        private static string pathFile;
        private static string fileName;
        private static string DataPath;
        private static string DataZIPPath;
        private static byte[] FileByte;
        private static bool IsCreateFile = false;
        private static DateTime CreateFileDate;

        public static W82SupItemInOutFlow[] GetSupItemInOutFlows(string supNo, DateTime startDate, DateTime endDate)
        {
            List<W82SupItemInOutFlow> list = new List<W82SupItemInOutFlow>();
            // A null or empty supplier number returns null before any connection is opened.
            if (string.IsNullOrEmpty(supNo))
            {
                return null;
            }
            try
            {
                using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    connection.Open();

                    // Each date goes through the current culture's short date pattern and then
                    // gets a fixed time, so any input becomes that whole day from 00:00:00 to
                    // 23:59:59. The time part of the inputs is dropped and both end days are
                    // included.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(connection, W82SupItemInOutFlow.Proc_GetSupItemInOutFlows, new SqlParameter[] { new SqlParameter("@startdate", startDate.ToString("d") + " 00:00:00"), new SqlParameter("@enddate", endDate.ToString("d") + " 23:59:59"), new SqlParameter("@SupNo", supNo.ToString()) }))
                    {

                        while (reader.Read())
                        {
                            W82SupItemInOutFlow item = new W82SupItemInOutFlow();
                            // Column 0 uses ToString, so a database NULL here becomes an empty
                            // string rather than null.
                            item.ItemNo = reader[0].ToString();
                            if (!reader.IsDBNull(1))
                            {
                                // The direct casts on columns 1, 2, 3, 5, 7 and 9 to 12 need those
                                // columns to be string-typed. Fields stay null when the column is
                                // NULL.
                                item.ItemName = (string)reader[1];
                            }
                            if (!reader.IsDBNull(2))
                            {
                                item.ItemSize = (string)reader[2];
                            }
                            if (!reader.IsDBNull(3))
                            {
                                item.BatchNo = (string)reader[3];
                            }
                            // Columns 4, 6 and 8 are read with GetDecimal and no null check, so a
                            // NULL there throws, is caught below, and the whole call returns null.
                            item.RealQty = reader.GetDecimal(4);
                            if (!reader.IsDBNull(5))
                            {
                                item.TransNo = (string)reader[5];
                            }
                            item.RealPrice = reader.GetDecimal(6);
                            if (!reader.IsDBNull(7))
                            {
                                item.UnitNo = (string)reader[7];
                            }
                            item.Amount = reader.GetDecimal(8);
                            if (!reader.IsDBNull(9))
                            {
                                item.CompanyName = (string)reader[9];
                            }
                            if (!reader.IsDBNull(10))
                            {
                                item.VoucherNo = (string)reader[10];
                            }
                            if (!reader.IsDBNull(11))
                            {
                                item.CustomName = (string)reader[11];
                            }
                            if (!reader.IsDBNull(12))
                            {
                                item.CustomAddress = (string)reader[12];
                            }
                            list.Add(item);
                        }
                    }

                    // Returning inside the using blocks still disposes the reader and the
                    // connection.
                    return list.ToArray();
                }

            }

            catch (Exception ex)
            {
                // The full exception text is logged, and the caller only sees null.
                Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("GetSupItemInOutFlows", "GetSupItemInOutFlows保存供应商往来流水账单异常-------" + ex.ToString());
                return null;
            }
        }
    }
}
