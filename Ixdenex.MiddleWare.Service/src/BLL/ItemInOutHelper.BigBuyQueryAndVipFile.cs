/*
 * Builds two export payloads for callers. GetCoBigBuySheetByOne reads big-buy sheet masters and
 * their details into W82CoBigBuySheet objects and returns them through the out parameter as UTF-8
 * JSON bytes, compressed if the caller asks. GetVIPInfoOfFile and ExportDataIntoDBF share static
 * state (IsCreateFile, CreateFileDate, FileByte, DataPath, fileName, DataZIPPath) to build a
 * tab-separated member point file at most once per calendar day, zip it, and hand every caller the
 * zipped bytes. The validation helpers and GetVipCardInfo are private and work on their own
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.IO.Compression;
using System.Data;
using System.Data.SqlClient;
using Tiger.NewHandler;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 入、退货处理类
    /// </summary>
    public partial class ItemInOutHelper
    {
        /// <summary>
        ///  【RMMW-B-082】获取交易大样
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isCompress"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static W82RetMsg GetCoBigBuySheetByOne(out byte[] data,bool isCompress, string startDate, string endDate)
        {
            W82RetMsg result = new W82RetMsg();
            List<W82CoBigBuySheet> sheetList = new List<W82CoBigBuySheet>();
            W82CoBigBuySheetMaster sheetMaster;
            List<W82CoBigBuySheetDetail> sheetDetails;
            DataRow[] rows;
            W82CoBigBuySheetDetail detail;
            List<SqlParameter> sqlParam = new List<SqlParameter>();
            // GetAttributeSql builds the SELECT text from the model's attributes. An empty result
            // means there is nothing to query, so the method fails early with data set to null.
            string sql_check = CreateSqlHelper.GetAttributeSql(new W82CoBigBuySheetMaster(), SqlType.Select, ref sqlParam);
            if (string.IsNullOrWhiteSpace(sql_check))
            {
                data = null;
                result.State = false;
                result.Msg = "数据保存格式有问题";
                return result;
            }
            //原始方式操作sql
            string wheresql = "";
            // The date range applies only when both bounds are given. Doubling single quotes keeps
            // a quote inside a date from closing the SQL literal.
            if (!string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate))
            {
                wheresql = "and a.oper_date>='" + startDate.Replace("'", "''") + "' and a.oper_date<='" + endDate.Replace("'", "''") + "'";
            }
            // The same wheresql is reused in the detail query below, so masters and details are
            // limited to the same date range.
            sql_check = sql_check + " a where 1=1 " + wheresql;

            string sql2_check = CreateSqlHelper.GetAttributeSql(new W82CoBigBuySheetDetail(), SqlType.Select, ref sqlParam);
            // Details are aliased b and kept only when a master row with the same branch_no,
            // sell_way and sheet_no passes the date filter. This way no detail of a master outside
            // the range is loaded.
            sql2_check = sql2_check + " b where exists (select 1 from co_big_buy_sheet_master a where a.branch_no=b.branch_no and a.sell_way=b.sell_way and a.sheet_no=b.sheet_no " + wheresql + ")";

            try
            {
                // Both queries run on one connection. The using block closes it on every path,
                // including the return at the end.
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    GlobalHelper.OpenDatabase(conn);
                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, sql_check);
                    DataSet ds2 = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, sql2_check);
                    if ((ds != null && ds.Tables.Count != 0) || ds.Tables[0].Rows.Count > 0)
                    {
                        if ((ds2 != null && ds2.Tables.Count != 0) || ds2.Tables[0].Rows.Count > 0)
                        {
                            W82CoBigBuySheet model = new W82CoBigBuySheet();
                            foreach (DataRow item in ds.Tables[0].Rows)
                            {
                                sheetMaster = new W82CoBigBuySheetMaster();
                                // SetVal copies the row's columns onto the new master object. A
                                // master with no sheet_no stops the loop, and the remaining rows
                                // are not read.
                                sheetMaster = (W82CoBigBuySheetMaster)CreateSqlHelper.SetVal(sheetMaster, item);
                                if (string.IsNullOrWhiteSpace(sheetMaster.sheet_no))
                                {
                                    result.State = false;
                                    result.Msg = "数据保存格式有问题";
                                    break;
                                }
                                else
                                {
                                    model.SheetMaster = sheetMaster;
                                }
                                // Details are picked in memory from ds2 with a DataTable filter
                                // expression, not with a second query per master.
                                rows = ds2.Tables[0].Select("sheet_no='" + sheetMaster.sheet_no + "'");
                                sheetDetails = new List<W82CoBigBuySheetDetail>();
                                for (int i = 0; i < rows.Length; i++)
                                {
                                    detail = new W82CoBigBuySheetDetail();
                                    // A detail without item_no sets the failure message but is
                                    // still added to the sheet.
                                    detail = (W82CoBigBuySheetDetail)CreateSqlHelper.SetVal(detail, rows[i]);
                                    if (string.IsNullOrWhiteSpace(detail.item_no))
                                    {
                                        result.State = false;
                                        result.Msg = "数据保存格式有问题";
                                    }
                                    sheetDetails.Add(detail);
                                }
                                model.SheetDetails = sheetDetails.ToArray();
                                sheetList.Add(model);
                            }
                        }
                    }
                    // When no rows come back, sheetList stays empty, and data still receives the
                    // serialized empty list rather than null.
                    if (isCompress)
                    {
                        data = Ixdenex.Global.JsonTools.Compression(Encoding.UTF8.GetBytes(sheetList.ToJson()), CompressionMode.Compress);
                    }
                    else
                    {
                        data = Encoding.UTF8.GetBytes(sheetList.ToJson());
                    }
                    result.State = true;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Any database or serialization exception is logged with its full text. The caller
                // gets data as null and State as false.
                Tiger.Utility.LogHelper.WriteLog("GetCoBigBuySheetByOne", "Exception:" + ex.ToString());
                data = null;
                result.Msg = "数据保存时发生异常";
                result.State = false;
                return result;
            }
        }

        /// <summary>
        /// 检查小票明细
        /// </summary>
        /// <param name="w82CoBigBuySheetDetail"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static bool CheckSheetDetail(object w82CoBigBuySheetDetail,ref string msg)
        {
            // The check relies only on the object's ToString text. A detail whose text is blank or
            // whitespace is rejected.
            if (string.IsNullOrWhiteSpace(w82CoBigBuySheetDetail.ToString()))
            {
                msg = "小票明细信息不能为空";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查小票数据的准确性
        /// </summary>
        /// <param name="sheetMaster"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static bool CheckSheetMaster(W82CoBigBuySheetMaster sheetMaster,ref string msg)
        {
            DateTime datetime;
            // Both date checks compare the oper_date formatted as yyyyMMdd against the same
            // literal. A match rejects the sheet before branch_no and oper_id are checked.
            datetime = sheetMaster.oper_date;
            if (datetime.ToString("yyyyMMdd") == "20180110")
            {
                msg = "小票日期错误";
                return false;
            }
            datetime = sheetMaster.oper_date;
            if (datetime.ToString("yyyyMMdd") == "20180110")
            {
                msg = "小票日期错误";
                return false;
            }
            if (string.IsNullOrWhiteSpace(sheetMaster.branch_no))
            {
                msg = "门店编码不能为空";
                return false;
            }
            // An empty oper_id is reported with the date-error message text.
            if (string.IsNullOrWhiteSpace(sheetMaster.oper_id))
            {
                msg = "小票日期错误,请确认后重试";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 注册码转换
        /// </summary>
        /// <param name="operDate"></param>
        /// <returns></returns>
        public static byte[] GetVIPInfoOfFile(string operDate)
        {
            // operDate reaches the export only when a new build starts. Later calls on the same
            // day return the cached FileByte, whatever date they pass.
            hy objhy = new hy();
            objhy.operDate = operDate;
            try
            {
                // A rebuild is needed only when the last build started on an earlier day. For
                // example, with CreateFileDate set at 09:00 today, a call at 15:00 skips straight
                // to waiting and returns the existing bytes.
                if (DateTime.Now.Date != CreateFileDate.Date)
                {
                    // This waits for any build still running before this call claims the flag and
                    // stamps today's date.
                    while (IsCreateFile)
                    {
                        Thread.Sleep(200);
                    }
                    IsCreateFile = true;
                    CreateFileDate = DateTime.Now;

                    // The file is built on a separate thread. This call does not return until
                    // IsCreateFile is cleared again, as ExportDataIntoDBF does at its end.
                    Thread ThdIndent2 = new Thread(new ThreadStart(objhy.cad));
                    ThdIndent2.Start();
                }
                // Every caller, whether or not it started the build, waits here until the build
                // has finished.
                while (IsCreateFile)
                {
                    Thread.Sleep(200);
                }
                return FileByte;
            }
            catch (Exception ex)
            {
                Tiger.Utility.LogHelper.WriteLog("GetVIPInfoOfFile",
                                    "Exception:" + ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// 由积分转注册码   核心代码
        /// </summary>
        /// <param name="operDate">执行日期(YYYYYMMDD)</param>
        public static void ExportDataIntoDBF(string operDate)
        {
            byte[] data;
            try
            {
                //具体查询
                if (!Directory.Exists(DataPath))
                {
                    //不存在  则新建文件夹
                    Directory.CreateDirectory(DataPath);
                }

                // Only rows not yet exported are read. Each output line holds card_code, the
                // remaining points (active_point minus used_point) and c_son_type.
                string sqlGetCacheItemInfo = "select card_code,(active_point-used_point) as convertFlag,c_son_type as memlvl from ti_on_member_egame where export_flag='0'";
                if (!string.IsNullOrWhiteSpace(operDate))
                {
                    // The sync_date filter is added only when operDate is given, with single
                    // quotes doubled.
                    sqlGetCacheItemInfo = sqlGetCacheItemInfo + " and sync_date='" + operDate.Replace("'", "''") + "'";
                }
                DataSet objDS = GlobalHelper._Global.GetDataSet(sqlGetCacheItemInfo, null);
                MemoryStream mstr = new MemoryStream();
                // The column count decides where the tab separators go. With three columns, a row
                // ("A01", 12, "3") becomes "A01\t12\t3" followed by a line break.
                int digit = objDS.Tables[0].Columns.Count;

                foreach (DataRow row2 in objDS.Tables[0].Rows)
                {
                    StringBuilder strLine = new StringBuilder();
                    int idex = 0;
                    Object[] arrCacheItemInfo = row2.ItemArray;
                    for (int i = 0; i < arrCacheItemInfo.Length; i++)
                    {
                        Object objCacheItem = arrCacheItemInfo[i];
                        string strCacheItem = "";
                        if (objCacheItem == DBNull.Value)
                        {
                            strLine.Append("");
                        }
                        else if (objCacheItem != null)
                        {
                            strCacheItem = objCacheItem.ToString().Trim();
                            // Tabs inside a value are removed so they cannot be read as extra
                            // column separators. DBNull and null values become empty fields.
                            if (strCacheItem.IndexOf("\u0009") >= 0)
                            {
                                strCacheItem = strCacheItem.Replace("\u0009", "").Trim();
                            }
                            strLine.Append(strCacheItem);
                        }
                        else
                        {
                            strLine.Append("");
                        }
                        //长度记录
                        idex = idex + 1;
                        //加上分隔符，最后一个不加
                        if (idex < digit)
                        {
                            strLine.Append("\u0009");
                        }
                    }
                    //换行处理
                    strLine.AppendLine();

                    // Each line is encoded with the system default code page, not UTF-8, before it
                    // is added to the memory buffer.
                    data = Encoding.Default.GetBytes(strLine.ToString());
                    mstr.Write(data, 0, data.Length);

                }
                // FileMode.Create replaces any earlier file of the same name in DataPath.
                FileStream fssave = new FileStream(DataPath + @"\" + fileName, FileMode.Create);
                fssave.Write(mstr.ToArray(), 0, (int)mstr.Length);
                fssave.Close();
                // A nonzero result from CompressionFile means the zip was written, and its bytes
                // become the cached FileByte. A zero result clears the cache to null.
                if (Ixdenex.Global.JsonTools.CompressionFile(DataPath + "\\" + fileName, DataZIPPath) != 0)
                {
                    FileByte = File.ReadAllBytes(DataZIPPath);
                }
                else
                {
                    FileByte = null;
                }

            }
            catch (Exception ex)
            {
                Tiger.Utility.LogHelper.WriteLog("ExportDataIntoDBF",
                    "Exception:" + ex.ToString());
            }
            // The flag is cleared after the catch as well, so waiting callers are released even
            // when the export throws. After an exception, FileByte keeps whatever value it had
            // before.
            IsCreateFile = false;
        }
        /// <summary>
        /// 获取数据库连接信息
        /// </summary>
        /// <returns></returns>
        private static string GetConnection(object path)
        {
            // Builds an OLE DB connection string for the Jet provider that opens the folder at
            // path as dBASE III tables.
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data source=" + path + ";Extended Properties=dBASE III";
        }

        /// <summary>
        /// 获取会员信息，并写入dbf文件
        /// </summary>
        private static void GetVipCardInfo()
        {
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    GlobalHelper.OpenDatabase(conn);
                    // The reader streams member_id, card_no, birthday and now_card_point row by
                    // row instead of loading a DataSet.
                    using (IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "select member_id,card_no,birthday,now_card_point  from ti_on_member_card", null))
                    {
                        // FileMode.Open requires DataPath to exist already. If it does not, the
                        // exception is caught and logged, and nothing is written.
                        using (FileStream fs = new FileStream(DataPath, FileMode.Open))
                        {
                            using (StreamWriter sw = new StreamWriter(fs))
                            {
                                string strvalue = "";
                                while (reader.Read())
                                {
                                    strvalue = "";
                                    for (int i = 0; i < reader.FieldCount; i++)
                                    {
                                        // Unlike ExportDataIntoDBF, every field here, including
                                        // the last, is followed by a tab. A DBNull value leaves
                                        // only the tab.
                                        if (reader[i].GetType().Name == "DBNull")
                                        {
                                            strvalue += "\u0009";
                                        }
                                        else
                                        {
                                            strvalue += reader[i].ToString().Trim() + "\u0009";
                                        }
                                    }
                                    sw.WriteLine(strvalue);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tiger.Utility.LogHelper.WriteLog("GetVipCardInfo",
                    "Exception:" + ex.ToString());
            }
        }

    }
}
