/*
 * Holds four database tasks: exporting a staff table to a tab-separated text file, uploading store
 * sale flows, reading the sale-flow lines for one flow number, and checking an item's weight
 * against a stored reference. Each method gets its connection or transaction from the shared
 * helper on GlobalHelper._Global and keeps no state between calls, so they can be called in any
 * order. The public methods report the outcome in a W82RetMsg through State and Msg. The export
 * and the two sale-flow methods log exceptions locally, while the weight check puts the exception
 * text into Msg instead.
 */
using System;
using Tiger.Utility;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public partial class ItemInOutHelper
    {
        #region 辅秤查询

        #region 查询会员账户信息

        /// <summary>
        /// 获取帐户资料
        /// </summary>
        private static void GetVipAccountInfo()
        {
            try
            {
                // The reader is opened on this connection, so the connection must stay open until
                // every row has been written to the file.
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    string strSql = "select staff_no,staff_id from w82staff";
                    IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, strSql, null);
                    // FileMode.Truncate requires DataPath to exist already. Otherwise it throws, and
                    // the error is only logged.
                    using(FileStream fs=new FileStream(DataPath,FileMode.Truncate))
                    {
                        using(StreamWriter sw=new StreamWriter(fs))
                        {
                            string strData = "";
                            while (reader.Read())
                            {
                                strData = "";
                                // Each field is trimmed and followed by a tab, and a NULL field
                                // leaves an empty slot so columns stay aligned. For example, the
                                // row ("001 ", 5) is written as "001\t5\t\r\n", with a trailing
                                // tab before the line break.
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    if (reader.IsDBNull(i) == false)
                                    {
                                        strData = strData + reader[i].ToString().Trim() + "\t";
                                    }
                                    else
                                    {
                                        strData = strData + "\t";
                                    }
                                }
                                strData = strData + "\r\n";
                                sw.Write(strData);
                            }
                        }
                    }
                    // The reader is closed before its connection, and only on the success path.
                    reader.Close();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetLogHelper().ErrToLocal(N82NoviceHelper.Log, "GetVipAccountInfo：" + ex.ToString());
            }
        }
        #endregion

        #endregion

        #region 门店提交销售流水

        /// <summary>
        /// 门店销售流水数据上传
        /// </summary>
        public static W82RetMsg UpLoadMerchantSalePayflow(W82ShopsSaleflow[] flows)
        {
            W82RetMsg _ret = new W82RetMsg();

            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // One transaction covers the whole batch, so rows inserted earlier in the loop
                    // are kept only if the final commit is reached.
                    IDbTransaction tran = conn.BeginTransaction();

                    List<SqlParameter> pms = null;

                    #region

                    W82ShopsSaleflow flow;
                    string sql;

                    foreach (W82ShopsSaleflow flow1 in flows)
                    {
                        flow = flow1;

                        // If any of these five fields is empty, the entire batch is rolled back,
                        // including rows already inserted, and the method returns at once. item_no
                        // is not checked here, so a null item_no makes the Trim call below throw
                        // and ends in the catch.
                        if (string.IsNullOrEmpty(flow.branch_no) || string.IsNullOrEmpty(flow.sale_way)
                            || string.IsNullOrEmpty(flow.flow_no) || string.IsNullOrEmpty(flow.counter_no)
                            || string.IsNullOrEmpty(flow.oper_date))
                        {
                            tran.Rollback();

                            _ret.State = false;

                            _ret.Msg = "单据传入参数异常";
                            return _ret;
                        }

                        // The lookup is keyed on branch, item, flow number, date and counter. A
                        // non-null, non-empty result skips the flow, so only flows for which it
                        // returns null or an empty value are inserted.
                        object w = GlobalHelper._Global.GetDBHelper().ExecuteScalar(tran, "",
                            new SqlParameter("@branch_no", flow.branch_no.Trim()),
                            new SqlParameter("@item_no", flow.item_no.Trim()),
                            new SqlParameter("@flow_no", flow.flow_no),
                            new SqlParameter("@oper_date", flow.oper_date),
                            new SqlParameter("@counter_no", flow.counter_no.Trim()));

                        if (w != null && !string.IsNullOrEmpty(w.ToString()))
                        {
                            continue;
                        }

                        // A new list is created for each flow, so parameters from the previous
                        // insert do not carry over. GetInsertSql builds the statement and fills
                        // pms from the flow's values.
                        pms = new List<SqlParameter>();
                        sql = CreateSqlHelper.GetInsertSql(flow, ref pms);

                        GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(tran, sql, pms.ToArray());
                    }

                    #endregion

                    // This statement runs once, after all inserts and inside the same transaction,
                    // so it is committed or discarded together with them.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQueryTransaction(tran, "", null);

                    tran.Commit();

                    _ret.State = true;

                    _ret.Msg = "销售流水上传成功";
                }
            }
            catch (Exception ex)
            {
                LogHelper.GetLogHelper().ErrToLocal(N82NoviceHelper.Log, "UpLoadMerchantSalePayflow：" + ex.ToString());

                // A fresh object is used so the result carries only the failure state and message.
                _ret = new W82RetMsg();
                _ret.State = false;

                _ret.Msg = "门店销售流水提交失败";
            }

            return _ret;
        }
        #endregion

        #region 查询原销售流水单
        /// <summary>
        /// 获取原销售流水单
        /// </summary>
        public static W82RetMsg GetSaleFlowOfFlowNo(out W82ItemSaleFlow[] saleflows, string FlowNo)
        {
            List<W82ItemSaleFlow> listFlows = new List<W82ItemSaleFlow>();
            W82RetMsg ret = new W82RetMsg();
            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();

                    string strSql = "select a.flow_no,a.item_no,a.sale_amt,a.sale_qty,a.sale_price from "
                        + "w82shops_saleflow_{0} as a where a.flow_no = @flow_no";
                    // Columns are read by position, so the select list must keep the order
                    // flow_no, item_no, sale_amt, sale_qty, sale_price. A NULL in any column makes
                    // the typed getter throw, which ends in the catch.
                    IDataReader reader = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, strSql, new SqlParameter("@flow_no", FlowNo));
                    while (reader.Read())
                    {
                        W82ItemSaleFlow item = new W82ItemSaleFlow();
                        item.FlowNo = reader.GetString(0);
                        item.ItemNo = reader.GetString(1);
                        item.SaleAmount = reader.GetDecimal(2);
                        item.SaleQty = reader.GetDecimal(3);
                        item.SalePrice = reader.GetDecimal(4);
                        listFlows.Add(item);
                    }
                    reader.Close();
                    conn.Close();
                }
                // When no rows match, the result is an empty array with State true. The array is
                // null only on the failure path.
                saleflows = listFlows.ToArray();
                ret.State = true;
                return ret;

            }
            catch (Exception ex)
            {
                LogHelper.GetLogHelper().ErrToLocal(N82NoviceHelper.Log, "GetSaleFlowOfFlowNo：" + ex.ToString());
                saleflows = null;
                ret.State = false;
                ret.Msg = "查询原销售流水失败";
                return ret;
            }
        }
        #endregion

        #region 称重检查超出误差
        /// <summary>
        /// 称重检查超出误差
        /// </summary>
        /// <param name="itemNo">商品编码</param>
        /// <param name="weight">重量</param>
        /// <param name="parameters">参数由验证类型,每份商品最大的误差数组成</param>
        public static W82RetMsg CheckItemWeight(string itemNo, decimal weight ,string[] parameters)
        {
            MSSqlDbExecutor ms = null;
            ms = GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                // The connection is taken from the transaction so the finally block can release
                // both.
                trans = ms.BeginTransaction();
                conn = trans.Connection;
                 
                // maxgap is a percentage tolerance read from configuration.
                decimal maxgap = Convert.ToDecimal(U82ConfigHelper.GetValue("python_cal", "w82scale"));
                // With no reference row, the reference defaults to the weight itself, so the
                // deviation is zero and the check passes.
                decimal maxportion = weight;

                string sql = "select sum_weight from w82item_weight where item_no = @item_no and weight_date = @weight_date";

                // The row dated "19000101" holds the reference in sum_weight and is kept apart
                // from the dated rows read below. This read is not passed the transaction.
                object o = ms.ExecuteScalar(sql, new SqlParameter("@item_no", itemNo), new SqlParameter("@weight_date", "19000101"));

                if (o != null)
                {
                    maxportion = Convert.ToDecimal(o.ToString());
                }

                // Example: with a reference of 500, a weight of 520 and a maxgap of 3,
                // |500-520|/500*100 = 4, which exceeds 3. The method then returns failure before
                // any write.
                if ((Math.Abs(maxportion - weight) / maxportion) * 100 > maxgap)
                {
                    return new W82RetMsg
                    {
                        State = false,
                        Msg = "重量超出指定误差",
                    };
                }

                // No date filter is applied, so N_weight is set on every row of the item,
                // including the reference row.
                sql = "update W82item_weight set N_weight = @weight where item_no = @item_no";
                ms.ExecuteNonQuery(trans, sql, new SqlParameter("@item_no", itemNo), new SqlParameter("@weight", weight));

                sql = "select D_weight from w82item_weight where (item_no = @item_no) and (weight_date <> '19000101') order by weight_date DESC";

                object dt = ms.ExecuteDataSet(trans, sql, new SqlParameter("@item_no", itemNo));
                decimal SumWeight = 0;
                int i = 0;
                // The reference becomes the mean D_weight of the dated rows. For example, rows of
                // 480, 500 and 520 give 1500/3 = 500. The ORDER BY does not affect the sum.
                foreach (DataRow dr in ((DataSet)dt).Tables[0].Rows)
                {
                    i++;
                    SumWeight += Convert.ToDecimal(dr["D_Weight"].ToString());
                }
                // With no dated rows, the current weight becomes the new reference.
                if (i == 0)
                {
                    maxportion = weight;
                }
                else
                {
                    maxportion = SumWeight / i;
                }
                sql = "update W82item_weight set sum_weight=@D_weight where item_no = @item_no and weight_date = @weight_date";

                // The new mean is stored as the reference for the next call's tolerance check.
                ms.ExecuteNonQuery(trans , sql , new SqlParameter("@item_no" , itemNo) , new SqlParameter("@weight_date", "19000101"), new SqlParameter("@D_weight", maxportion.ToString()));

                trans.Commit();

                return new W82RetMsg { State = true, Msg = "" };
            }
            catch (Exception ex)
            {
                // The rollback is wrapped so that a second error cannot replace the original one,
                // whose text is returned in Msg.
                try
                {
                    if (trans != null)
                        trans.Rollback();
                }
                catch { }

                return new W82RetMsg
                {
                    Msg = "重量看卡检查异常:" + ex.ToString(),
                };
            }
            finally
            {
                // This runs on every path, including the early out-of-tolerance return, where the
                // transaction was neither committed nor rolled back.
                GlobalHelper._Global.DestroyTransAndConn(conn, trans);
            }
        } 
        #endregion
    }
}
