/*
 * Reads a sale sheet's header and detail rows by sheet number and returns them as JSON, and stores
 * a sale sheet given as JSON while giving it the next sheet number. Both methods report their
 * outcome through a W82RetMsg (State and Msg) and pass data back through an out or ref string.
 * Reading builds SELECT text from the model types with CreateSqlHelper and runs both queries on
 * one connection. Inserting runs in one transaction: it reads global settings for the last
 * sequence value, rewrites the counter rows in FrSetting, builds the number, inserts the header
 * and lines, then runs stored procedures before committing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Service;
using System.Runtime.CompilerServices;
using ConvertHelper = Tiger.Utility.ConvertHelper;


namespace Ixdenex.MiddleWare.Service.BLL
{
    internal partial class ElementaryHelper
    {
        /// <summary>
        /// On success data holds the JSON of a W82CoSaleSheet with Master and Details. An empty
        /// sheetNo or an exception gives data null and State false. A number with no header row
        /// still ends with State true and the JSON of an empty model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg TYGetBaseSaleSheetBySheetNo(out string data, Object sheetNo)
        {
            W82RetMsg ret = new W82RetMsg();
            W82CoSaleSheet model = new W82CoSaleSheet();
            W82CoSaleSheetMaster masterModel = default(W82CoSaleSheetMaster);
            List<W82CoSaleSheetDetail> detailList = null;
            try
            {
                List<SqlParameter> para = new List<SqlParameter>();
                string sql = CreateSqlHelper.GetAttributeSql(new W82CoSaleSheetMaster(), SqlType.Select, ref para);
                // An empty generated statement stops the method before sheetNo is checked.
                if (sql.IsNullOrEmpty())
                {
                    data = null;
                    ret.State = false;
                    ret.Msg = "接口内部错误，获取单据头失败！";
                    return ret;
                }
                string condition = "";
                //获取基础销售单信息
                if (sheetNo.IsNullOrEmpty())
                {
                    ret.Msg = "参数错误！";
                    ret.State = false;
                    data = null;
                    return ret;
                }          
                else
                {
                    condition = " where sheet_no=@sheet_no";
                }
                sql += condition;
                // The detail query uses the same filter, so the two result sets hold the same
                // sheet's header and lines.
                string sql2 = CreateSqlHelper.GetAttributeSql(new W82CoSaleSheetDetail(), SqlType.Select, ref para);
                sql2 += " where sheet_no=@sheet_no";
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // Each query gets its own SqlParameter instance, because one parameter object
                    // cannot sit in two commands' collections.
                    DataSet masterData = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, sql, new SqlParameter("@sheet_no", sheetNo.ToString()));
                    DataSet detailData = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, sql2, new SqlParameter("@sheet_no", sheetNo.ToString()));
                    if ((masterData != null && masterData.Tables.Count != 0) || masterData.Tables[0].Rows.Count > 0)
                    {
                        if ((detailData != null && detailData.Tables.Count != 0) || detailData.Tables[0].Rows.Count > 0)
                        {
                            //绑定单头数据
                            foreach (DataRow d in masterData.Tables[0].Rows)
                            {
                                // If several header rows come back, Master and Details are
                                // overwritten on each pass, so the last row wins.
                                masterModel = new W82CoSaleSheetMaster();
                                masterModel = (W82CoSaleSheetMaster)CreateSqlHelper.SetVal(masterModel, d);
                                if (masterModel.sheet_no.IsNullOrEmpty())
                                {
                                    ret.State = false;
                                    ret.Msg = W82SystemCode.YW000000001;
                                    break;
                                }
                                model.Master = masterModel;
                                // DataTable.Select picks the detail rows whose sheet_no equals
                                // this header's, with the value quoted inside the filter
                                // expression.
                                DataRow[] dtlRows = detailData.Tables[0].Select(W82ColumnName.sheet_no + "='" + masterModel.sheet_no + "'");
                                detailList = new List<W82CoSaleSheetDetail>();
                                for (int index = 0; index < dtlRows.Length; index++)
                                {
                                    var dr = dtlRows[index];
                                    W82CoSaleSheetDetail dtlModel = new W82CoSaleSheetDetail();
                                    dtlModel = (W82CoSaleSheetDetail)CreateSqlHelper.SetVal(dtlModel, dr);
                                    // A line read without sheet_no sets the error message but is
                                    // still added to the list.
                                    if (dtlModel.sheet_no.IsNullOrEmpty())
                                    {
                                        ret.State = false;
                                        ret.Msg = W82SystemCode.YW000000001;
                                    }
                                    detailList.Add(dtlModel);
                                }
                                model.Details = detailList.ToArray();
                            }
                        }
                    }
                }
                data = JsonTools.ObjectToJson(model);
                ret.State = true;
                return ret;
            }
            catch (Exception ex)
            {
                // The full exception goes only to the log; the caller gets a fixed message.
                Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("优先", "获取基础销售单失败！" + ex.ToString());
                data = null;
                ret.Msg = "获取基础销售单失败！";
                ret.State = false;
                return ret;
            }
        }
        /// <summary>
        /// sheet must be the JSON text of a W82CoSaleSheet. The cast and parse run before the try
        /// block, so errors there reach the caller as exceptions, not as a failed W82RetMsg. On
        /// success sheetNo receives the generated number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertBaseSaleSheetInfo(Object sheet, ref string sheetNo)
        {
            W82RetMsg ret = new W82RetMsg();
            List<SqlParameter> para = null;
            IDbTransaction transaction = null;
            W82CoSaleSheet model = null;
            string branchNo = "";
            string custNo = "";
            string sql = "";
            // Cleared first, so the caller sees an empty number unless the transaction commits.
            sheetNo = "";
            if (sheet.IsNullOrEmpty())
            {
                ret.Msg = "接口参数为空！";
                return ret;
            }
            model = JsonTools.JavaJsonToObject<W82CoSaleSheet>((string)sheet);
            para = new List<SqlParameter>();
            sql = CreateSqlHelper.GetAttributeSql(model.Master, SqlType.Insert, ref para);
            branchNo = GetBranchNo();
            custNo = GetCustNo();
            // Both values are read before any connection opens, so a missing one fails without
            // touching the database.
            if (branchNo.IsNullOrEmpty() || custNo.IsNullOrEmpty())
            {
                ret.State = false;
                ret.Msg = "接口内部错误，获取单据头SQL失败！";
                return ret;
            }
            para = new List<SqlParameter>();
            using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
            {
                conn.Open();
                int seqId = -1;
                try
                {
                    // Every statement through the commit uses this transaction, and any exception
                    // rolls it back in the catch block.
                    transaction = conn.BeginTransaction();
                    Object objEntName = GlobalHelper._Global.GetDBHelper().ExecuteScalar(transaction, "SELECT dbo.GetGlobalSetting('EntName')", null);
                    Object objSheetPrefix = null;
                    if (objEntName != null)
                    {
                        // For this enterprise name the last sequence is read from
                        // YKSaleSheetPrefix. For any other it comes from SaleSheetPrefix
                        // concatenated with today's yyMMdd. A non-null result is converted to int.
                        if (objEntName.ToString().Equals("示例商贸中心"))
                        {
                            objSheetPrefix = GlobalHelper._Global.GetDBHelper().ExecuteScalar(transaction, "SELECT dbo.GetGlobalSetting('YKSaleSheetPrefix')", null);
                        }
                        else
                        {
                            objSheetPrefix = GlobalHelper._Global.GetDBHelper().ExecuteScalar(transaction, "SELECT dbo.GetGlobalSetting('SaleSheetPrefix')+'" + DateTime.Now.ToString("yyMMdd") + "'", null);
                        }
                        if (objSheetPrefix != null)
                        {
                            seqId = ConvertHelper.ToInt32(objSheetPrefix.ToString());
                        }
                    }
                    else
                    {
                        ret.State = false;
                        ret.Msg = "未设置片号";
                        transaction.Rollback();
                        return ret;
                    }
                    // seqId stays -1 when no counter value was returned. For the named enterprise
                    // that ends the call with "month not enabled". Otherwise old SaleSheetIndex
                    // rows are deleted and numbering restarts, since -1 + 1 gives 0.
                    if (seqId==-1 )
                    {
                        if (objEntName.ToString().Equals("示例商贸中心"))
                        {
                            ret.State = false;
                            ret.Msg = "该月份未启用!";
                            transaction.Rollback();
                            return ret;
                        }
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, "delete from [FrSetting] where ItemKey like 'SaleSheetIndex%'", null);
                    }
                    // Example: a stored value of 41 becomes 42 for this sheet.
                    seqId = seqId + 1;
                    if (objEntName.ToString().Equals("示例商贸中心"))
                    {
                        // This update has no filter, so it writes seqId to ItemValue in all
                        // FrSetting rows.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, "update [FrSetting] set ItemValue ='" + seqId + "'", null);
                    }
                    else
                    {
                        // Replaces the index rows with one keyed "SaleSheetIndex" + seqId + yyMMdd
                        // holding seqId, so seqId 42 gives key SaleSheetIndex42 followed by
                        // today's date digits.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, "delete from [FrSetting] where ItemKey like 'SaleSheetIndex%';insert into FrSetting(ItemKey,ItemValue) select 'SaleSheetIndex" + seqId.ToString() + DateTime.Now.ToString("yyMMdd") + "' ,'" + seqId + "'", null);
                    }

                    Object no = GlobalHelper._Global.GetDBHelper().ExecuteScalar(transaction, "SELECT dbo.GetGlobalSetting('SheetPrefix')", null);
                    if (no != null && !no.ToString().IsNullOrEmpty())
                    {
                        no = no.ToString().ToString();
                    }
                    else
                    {
                        ret.State = false;
                        ret.Msg = "接口内部错误，获失败单据前缀！";
                        transaction.Rollback();
                        return ret;
                    }

                    // Number = SheetPrefix + yyMMdd + seqId padded to four digits. Example: seqId
                    // 42 gives prefix, date, then "0042". From 10000 up the number simply grows
                    // longer.
                    string sheetNo2 = ((string)no).ToString() + DateTime.Now.ToString("yyMMdd") + seqId.ToString().PadLeft(4, '0');
                    W82CoSaleSheetMaster modelMaster = model.Master.Value;
                    // Validation failures return with the message CheckSheetMaster wrote into
                    // ret.Msg.
                    ret.State = CheckSheetMaster(modelMaster, ref ret.Msg);
                    if (!ret.State)
                    {
                        return ret;
                    }
                    modelMaster.sheet_no = sheetNo2.ToString();

                  
                    modelMaster.cust_no = custNo.ToString();
                   
                    modelMaster.branch_no = branchNo.ToString();
                
                    // The header amount is the sum of the lines' sale_amt. Lines of 10.5 and 4.5
                    // give 15.0, which is written to both sheet_amt and cost_amt.
                    decimal sheetAmt = (model.Details).Sum(m1 => m1.sale_amt);
                    // The requested approval is remembered and the header is inserted unapproved.
                    // The audit procedure at the end runs only when it was requested.
                    bool flag = modelMaster.approve_flag;
                    if (flag)
                    {
                        modelMaster.approve_flag = false;
                    }
                    sql = CreateSqlHelper.GetAttributeSql(modelMaster, SqlType.Insert, ref para);
                    // Parameter names are the column names with brackets trimmed. First throws if
                    // the generated list lacks the name, and the catch block then rolls back.
                    para.Where(para1 => para1.ParameterName == (W82ColumnName.sheet_amt).Trim('[', ']')).First().Value = sheetAmt;
                    para.Where(para1 => para1.ParameterName == (W82ColumnName.cost_amt).Trim('[', ']')).First().Value = sheetAmt;
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, sql, para.ToArray());
                    // GetAttributeSql appends to para by ref, so it is cleared after each insert
                    // to keep the next statement's parameters separate.
                    para.Clear();
                    for (int index = 0; index < model.Details.Count(); index++)
                    {
                        ret.State = CheckSheetDetail(model.Details[index], ref ret.Msg);
                        if (!ret.State)
                        {
                            return ret;
                        }
                        model.Details[index].sheet_no = sheetNo2.ToString();
                        // Line numbers are rewritten 1-based in input order, whatever the JSON
                        // carried.
                        model.Details[index].line_no = index + 1;
                        sql = CreateSqlHelper.GetAttributeSql(model.Details[index], SqlType.Insert, ref para);
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, sql, para.ToArray());
                        para.Clear();
                    }

                    GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, "Update basetransfernumber set approve_flag ='0',status='2' where sheet_no=@sheet_no", new SqlParameter("@sheet_no", sheetNo2));
                    // Runs inside the same transaction, so the inventory calculation is undone
                    // with the sheet if a later step fails.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, "EXEC InventoryCalForListED @SheetNo = '" + sheetNo2 + "'", null);
                    if (flag)
                    {
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(transaction, "EXEC PrFlowSheetAudit @sheet_no = '" + sheetNo2 + "'", null);//自动审核
                    }
                    ret.State = true;
                    ret.Msg = "批量保存成功！";
                    // The output number is assigned only after the commit succeeds.
                    transaction.Commit();
                    sheetNo = sheetNo2;
                    return ret;
                }
                catch (Exception ex)
                {
                    Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("优先", "批量保存失败！" + ex.ToString());
                    ret.State = false;
                    // Unlike the fixed text in the read method, the message here carries the full
                    // exception text back to the caller.
                    ret.Msg = "批量保存失败！" + ex.ToString();
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                    return ret;
                }
            }
        }
    }
}
