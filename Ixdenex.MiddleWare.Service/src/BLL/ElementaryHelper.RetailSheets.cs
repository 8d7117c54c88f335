/*
 * Writes one retail sale sheet, made of a master record and its detail lines, to the database in a
 * single transaction, and reads sale-flow log rows for a branch and flow number back as JSON. The
 * insert path parses the JSON text and locks the counter row in w82_base_max. It advances that
 * counter and builds a sheet number from it, then validates the master and each detail with the
 * private checks. Master and details are inserted with SQL generated by CreateSqlHelper, and log
 * rows are written before commit. CheckItem applies similar field checks to an item record.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using System.Data;
using System.Data.SqlClient;
using Tiger.Utility.DbAccess;
using System.Linq;
using RalriTix.Client.Model;

namespace Ixdenex.MiddleWare.Service.BLL
{
    partial class ElementaryHelper
    {
        #region 零售单相关
        /// <summary>
        /// 零售单单张录入
        /// </summary>
        /// <param name="sheet">销售单JSON字符串</param>
        /// <param name="sheetNo">销售单号</param>
        /// <returns>返回写入结果</returns>
        public static W82RetMsg TYInsertBaseSaleSheetByOne(object sheet, ref string sheetNo)
        {
            // sheetNo is cleared first and only assigned after Commit, so a caller sees a number
            // only for a sheet that was actually written.
            sheetNo = "";
            var msgValue = new W82RetMsg();
            // The cast assumes sheet is a string; an empty value returns with a message and State
            // is not set here.
            if (string.IsNullOrEmpty((string)sheet))
            {
                msgValue.Msg = "销售单为空！";
                return msgValue;
            }
            // Branch and customer numbers are read from the parsed master and written back onto it
            // after the sheet number is assigned.
            var data = JsonTools.JavaJsonToObject<W82CoSaleSheet>((string)sheet);
            var master = data.Master.Value;
            var branchNO = (string)master.branch_no;
            var custNO = (string)master.cust_no;
            if (string.IsNullOrEmpty(branchNO) || string.IsNullOrEmpty((string)custNO))
            {
                msgValue.State = false;
                msgValue.Msg = "门店或客户号为空！";
                return msgValue;
            }
            var parames = new List<SqlParameter>();
            using (IDbConnection conn = (IDbConnection)GlobalHelper._Global.GetDBHelper().GetConnection())
            {
                IDbTransaction trans = null;
                try
                {
                    conn.Open();
                    int newID = -1;
                    // Every read and write below shares this transaction, so the counter change,
                    // master, details and log rows commit or roll back together.
                    trans = conn.BeginTransaction();
                    // The updlock and holdlock hints keep the counter row locked until the
                    // transaction ends, so two concurrent calls cannot read the same max_id.
                    object o = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "select period_type from w82_base_max with (updlock, holdlock)", null);
                    object value = null;
                    if (o != null)
                    {
                        // A period_type of month reads max_id unconditionally; any other value
                        // reads it only from a row whose current_date is today, so on a new day no
                        // row matches and value stays null.
                        if (o.ToString() == "month")
                        {
                            value = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "select max_id from w82_base_max", null);
                        }
                        else
                        {
                            value = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "select max_id from w82_base_max where current_date = '" + DateTime.Now.ToString(@"yyyyMMdd") + "'", null);
                        }
                        if (value != null)
                        {
                            newID = int.Parse(value.ToString());
                        }
                    }
                    else
                    {
                        msgValue.State = false;
                        msgValue.Msg = "写入单据表Max_ID时转换日期出错！";
                        trans.Rollback();
                        return msgValue;
                    }
                    // A null counter leaves newID at -1. Example for a daily counter on a new day:
                    // max_id is set to 1, newID becomes 0, and the update below stores 0 with
                    // today's date, so this sheet gets sequence 0000 and the next call gets 0001.
                    if (newID == -1)
                    {
                        // A monthly counter with no max_id is not restarted; the call rolls back
                        // and fails.
                        if ((o.ToString() == "month"))
                        {
                            trans.Rollback();
                            msgValue.State = false;
                            msgValue.Msg = "新单值大于当前区间最大值！";
                            return msgValue;
                        }
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "Update w82_base_max set max_id = 1", null);
                    }
                    // Example: a stored max_id of 41 gives newID 42, which is written back so the
                    // next call produces 43.
                    newID = newID + 1;
                    if ((o.ToString() == "month"))
                    {
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, $"Update w82_base_max set max_id = {newID}", null);
                    }
                    else
                    {
                        // This update has no WHERE clause and applies to every row of
                        // w82_base_max; stamping today's date lets the date-filtered read above
                        // find the row on later calls the same day.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, $"Update w82_base_max set max_id = {newID},current_date ='{DateTime.Now.ToString(@"yyyyMMdd")}'", null);
                    }
                    string prefix;
                    // A missing or empty sheet_prefix rolls back the transaction, so the counter
                    // increment is undone.
                    value = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "select sheet_prefix from w82_base_max", null);
                    if (value != null && !string.IsNullOrEmpty((string)value.ToString()))
                    {
                        prefix = (string)value.ToString();
                    }
                    else
                    {
                        msgValue.State = false;
                        msgValue.Msg = "没有可以使用的单号！";
                        trans.Rollback();
                        return msgValue;
                    }

                    // Example: newID 42 gives "BAXS", then the prefix, the six-digit yyMMdd date
                    // and "0042"; PadLeft only pads, so a sequence above 9999 yields five or more
                    // digits.
                    string sheetNO = "BAXS" + prefix + DateTime.Now.ToString("yyMMdd") + newID.ToString().PadLeft(4, '0');

                    // The check writes its failure text straight into msgValue.Msg through ref;
                    // only the first empty field is reported.
                    msgValue.State = CheckSheetMaster(master, ref msgValue.Msg);
                    if (!msgValue.State)
                    {
                        return msgValue;
                    }
                    master.sheet_no = sheetNO;
                    master.cust_no = custNO;
                    master.branch_no = branchNO;
                    // TaxedAmount is the sum of sale_amt over all detail lines, so a sheet with no
                    // details stores 0 in both prepayment fields.
                    decimal TaxedAmount = data.Details.Sum(x => x.sale_amt); // 回写预付款余额时用到
                    // The incoming approve flag is remembered and the master is inserted
                    // unapproved; approval is recorded instead by an audit-log row with act_flag 1
                    // after the details.
                    var approveFlag = master.approve_flag;
                    if (approveFlag)
                    {
                        master.approve_flag = false;
                    }
                    var order = CreateSqlHelper.GetAttributeSql(master, SqlType.Insert, ref parames);
                    // The generated parameter list must contain these names; First throws
                    // otherwise, which sends control to the catch and rolls back.
                    parames.Where(v => v.ParameterName == "@prepayment_payment").First().Value = TaxedAmount;
                    parames.Where(v => v.ParameterName == "@prepayment_preclaim").First().Value = TaxedAmount;
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, order, parames.ToArray());
                    // parames is reused for every statement, so it is cleared after each insert to
                    // stop parameters from piling up.
                    parames.Clear();
                    // 明细
                    for (int i = 0; i < data.Details.Count(); i++)
                    {
                        // Each detail is validated, then given the sheet number and a 1-based
                        // line_no, so the first line is 1, before its own insert.
                        msgValue.State = CheckSheetDetail(data.Details[i], ref msgValue.Msg);
                        if (!msgValue.State)
                        {
                            return msgValue;
                        }
                        data.Details[i].sheet_no = sheetNO;
                        data.Details[i].line_no = i + 1;
                        var attr = CreateSqlHelper.GetAttributeSql(data.Details[i], SqlType.Insert, ref parames);
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, attr, parames.ToArray());
                        parames.Clear();
                    }

                    // Every written sheet gets one row in the write log and one in the update log,
                    // keyed by sheet number.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "Insert Into w82_base_wrtlog(sheet_no) Select @sheet_no", new IDbDataParameter[] { new SqlParameter("@sheet_no", sheetNO) });
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "Insert Into w82_base_updlog(sheet_no) Select @sheet_no", new IDbDataParameter[] { new SqlParameter("@sheet_no", sheetNO) });
                    if (approveFlag)
                    {
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "Insert Into w82_base_auditlog(act_flag,sheet_no) Select 1,@sheet_no", new IDbDataParameter[] { new SqlParameter("@sheet_no", sheetNO) });
                    }
                    msgValue.State = true;
                    msgValue.Msg = "写入成功";
                    trans.Commit();
                    sheetNo = sheetNO;
                    return msgValue;
                }
                catch (Exception ex)
                {
                    // Any exception marks the call failed with the full exception text and rolls
                    // back once a transaction has been started.
                    msgValue.State = false;
                    msgValue.Msg = "事务提交出错" + ex.ToString();
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Dispose();
                    }
                }
                // Reached only after an exception, since every other path returns inside the try
                // block.
                return msgValue;
            }

        }

        /// <summary>
        /// 验证写入
        /// </summary>
        /// <param name="master"></param>
        /// <returns></returns>
        private static bool CheckSheetMaster(W82CoSaleSheetMaster master, ref string msg)
        {
            // Fields are checked in the order work_date, oper_date, pay_date, oper_id, and the
            // first empty one decides the message.
            if (string.IsNullOrEmpty(master.work_date))
            {
                msg = "销售日期为空";
                return false;
            }
            if (string.IsNullOrEmpty(master.oper_date))
            {
                msg = "操作日期为空";
                return false;
            }
            if (string.IsNullOrEmpty(master.pay_date))
            {
                msg = "提交日期为空";
                return false;
            }
            if (string.IsNullOrEmpty(master.oper_id))
            {
                msg = "操作员为空";
                return false;
            }
            return true;
        }
        /// <summary>
        /// 验证写入销售单
        /// </summary>
        /// <param name="detail"></param>
        /// <returns></returns>
        private static bool CheckSheetDetail(W82CoSaleSheetDetail detail, ref string msg)
        {
            if (string.IsNullOrEmpty(detail.item_no))
            {
                msg = "商品不能为空";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 校验Item更新数据操作
        /// </summary>
        /// <param name="item"></param>
        private static bool CheckItem(object item, ref string msg)
        {
            // The cast requires a W82ItemInfo; a missing date, or one that formats as 19981010, is
            // rejected like an empty one.
            DateTime? tempDate = ((W82ItemInfo)item).create_date;
            if (!tempDate.HasValue || tempDate.Value.ToString("yyyyMMdd") == "19981010")
            {
                msg = "创建时间不能为空";
                return false;
            }
            tempDate = ((W82ItemInfo)item).oper_date;
            if (!tempDate.HasValue || tempDate.Value.ToString("yyyyMMdd") == "19981010")
            {
                msg = "操作日期为空";
                return false;
            }
            // The remaining fields are read dynamically and cast to string, so a non-string value
            // there throws rather than returning false.
            dynamic info = item;
            if (string.IsNullOrEmpty((string)(info.item_no)))
            {
                msg = "商品编码不能为空";
                return false;
            }
            if (string.IsNullOrEmpty((string)(info.item_hdname)))
            {
                msg = "商品名称不能为空";
                return false;
            }
            // sale_price is converted to text first, so any price is accepted unless its string
            // form is empty.
            if (string.IsNullOrEmpty((string)(Convert.ToString(info.sale_price))))
            {
                msg = "商品零售价不能为空";
                return false;
            }
            if (string.IsNullOrEmpty((string)(info.unit_no)))
            {
                msg = "商品单位不能为空";
                return false;
            }
            return true;
        }
        /// <summary>
        /// 根据单号获取单据
        /// </summary>
        /// <param name="branchNO"></param>
        /// <param name="flowNO"></param>
        /// <returns></returns>
        public static string TYGetSaleflowsByOneFlow(object branchNO, object flowNO)
        {
            var nRetMsg = new W82NewRetMsg();
            List<W82SaleFlow> listSaleFlow = new List<W82SaleFlow>();
            try
            {
                string strSQL = "select * from w82_saleflow_log ";
                W82SaleFlow w82SalFlow = new W82SaleFlow();
                // The condition text from GetWhereStr is appended here; the " and (...)" added
                // below only forms valid SQL if this text opened a WHERE clause.
                strSQL += w82SalFlow.GetWhereStr();

                if (string.IsNullOrEmpty((string)strSQL))
                {
                    return null;
                }
                strSQL += " and (branch_no = @branch_no and flow_no = @flow_no)";
                using (IDbConnection conn = (IDbConnection)GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // Both keys are passed as string parameters through Convert.ToString, whatever
                    // type the caller supplied.
                    var queryParames = new IDbDataParameter[]
                    {
                        new SqlParameter("@branch_no", Convert.ToString(branchNO)),
                        new SqlParameter("@flow_no", Convert.ToString(flowNO))
                    };
                    var output = (DataSet)GlobalHelper._Global.GetDBHelper().ExecuteDataset(conn, strSQL, queryParames);
                    // Each row is mapped onto a new W82SaleFlow by SetVal. The list is serialized
                    // into RetValue, and then the whole message is serialized again, so the caller
                    // receives JSON that contains JSON.
                    if (output != null && output.Tables.Count != 0 && output.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in output.Tables[0].Rows)
                        {
                            W82SaleFlow sfo = new W82SaleFlow();
                            sfo = (W82SaleFlow)CreateSqlHelper.SetVal(sfo, dr);
                            listSaleFlow.Add(sfo);
                        }
                        nRetMsg.State = true;
                        nRetMsg.RetValue = Global.JsonTools.ObjectToJavaJson(listSaleFlow);
                        return Global.JsonTools.ObjectToJavaJson(nRetMsg);
                    }
                    else
                    {
                        // A query that returns no rows is reported as a failure with a message
                        // rather than as an empty list.
                        nRetMsg.State = false;
                        nRetMsg.Message = "未检索到数据。";
                        return Global.JsonTools.ObjectToJavaJson(nRetMsg);
                    }


                }
            }
            catch (Exception)
            {
                // The exception detail is discarded; the caller only gets a fixed query-error
                // message.
                nRetMsg.State = false;
                nRetMsg.Message = "获取单据数据库查询错误";
                return Global.JsonTools.ObjectToJavaJson(nRetMsg);
            }
        }
        #endregion
    }
}
