/*
 * Serves as the data layer for a set of external store operations: reading stock and cost,
 * maintaining class, brand, unit, supplier and item rows, saving return orders, and downloading
 * sale, payment, receiving and return records. Every method gets its database helper from
 * GlobalHelper._Global.GetDBHelper() on each call and keeps no state between calls. Write methods
 * report through a W82RetMsg whose State and Msg describe the outcome, while read methods log
 * exceptions through WriterErrorLogToDataBase and return empty or null results. Supplier and item
 * inserts run inside a transaction from MSSqlDbExecutor and always end in DestroyTrans.
 * Return-order saving draws a sheet number from t43syspara and t66pos, then inserts master and
 * detail rows and runs stored procedures, all in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Services;
using Dapper;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// Has no fields, and every member is static and fetches its own helper, so callers may use the
    /// methods in any order and from separate requests.
    /// </summary>
    public class PELVORAPortHelper
    {
        #region  对外接口


        /// <summary>
        /// 获得门店当前商品库存、成本接口
        /// </summary>
        /// <param name="item_no">商品编码</param>
        /// <returns>库存信息</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82BranchStock GetBranchStock(string item_no)
        {
            // Created before the query and returned in every case, so a missing item or a failed
            // query yields an object with default fields rather than null.
            var branchStock = new W82BranchStock();
            try
            {
                // The connection is opened here and passed to ExecuteReader, so the reader runs on
                // it; the using blocks dispose the reader first, then the connection.
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // item_no is trimmed before binding, so " A01 " looks up "A01"; a null item_no
                    // throws inside the try and ends up in the log, leaving the empty result.
                    using (IDataReader dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn, "SELECT [item_no],[stock_qty] ,[cost_price] FROM [w82stock_b] WHERE item_no=@item_no", new SqlParameter("item_no", item_no.Trim())))
                    {
                        // Only the first row is read; any further rows with the same item_no are
                        // ignored.
                        if (dr.Read())
                        {
                            // Each column is tested for DBNull before its typed getter, because
                            // GetString and GetDecimal throw on a null column; a null column
                            // leaves that field at its default.
                            if (!dr.IsDBNull(0)) { branchStock.item_no = dr.GetString(0); }

                            if (!dr.IsDBNull(1)) { branchStock.stock_qty = dr.GetDecimal(1); }

                            if (!dr.IsDBNull(2)) { branchStock.cost_price = dr.GetDecimal(2); }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // The exception is logged and not rethrown, so the caller sees the same default
                // object as for an unknown item.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", "获得门店当前商品库存、成本接口：" + ex.ToString());
            }
            return branchStock;
        }


        /// <summary>
        /// 获得门店所有商品库存,成本
        /// </summary>
        /// <returns>库存信息数组</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82BranchStock[] GetBranchStocks()
        {
            // Collects rows as they are read; because ToArray runs after the catch, rows read
            // before a failure are still returned.
            var res = new List<W82BranchStock>();

            try
            {
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // No WHERE clause and no parameters, so every row of w82stock_b is returned.
                    using (IDataReader dr = GlobalHelper._Global.GetDBHelper().ExecuteReader(conn,
                        "SELECT [item_no],[stock_qty] ,[cost_price] FROM [w82stock_b]", null))
                    {
                        while (dr.Read())
                        {
                            // A new object per row, so the added entries never share state.
                            var branchStock = new W82BranchStock();

                            if (!dr.IsDBNull(0)) { branchStock.item_no = dr.GetString(0); }
                            if (!dr.IsDBNull(1)) { branchStock.stock_qty = dr.GetDecimal(1); }
                            if (!dr.IsDBNull(2)) { branchStock.cost_price = dr.GetDecimal(2); }

                            res.Add(branchStock);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", "获得门店所有商品库存成本接口：" + ex.ToString());
            }
            // For example, if the reader fails on the fourth row, the three rows already added are
            // returned and the error is logged.
            return res.ToArray();
        }


        /// <summary>
        ///  编辑大类信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg EditClassInfo(string classNo, string newClassName)
        {
            // A fresh result per call; its State and Msg are set on both the success and the
            // failure path.
            var retMsg = new W82RetMsg();
            try
            {
                // Unlike the other edit methods, this one opens its own connection and passes it
                // to ExecuteNonQuery.
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    // The affected-row count is not read, so State becomes true whenever no
                    // exception occurs, including when no row has this class_no; a null argument
                    // throws at Trim and takes the failure path.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(conn, "UPDATE dbo.w55class SET class_name=@class_name WHERE class_no = @class_no",
                        new SqlParameter("class_name", newClassName.Trim()),
                        new SqlParameter("class_no", classNo.Trim()));
                    retMsg.State = true;
                    retMsg.Msg = "修改成功";
                }
            }
            catch (Exception ex)
            {
                retMsg.State = false;
                // ex.ToString() includes the exception type and stack trace, so the whole trace is
                // returned to the caller in Msg.
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }

        /// <summary>
        ///  删除大类信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg DeleteClassInfo(string classNo)
        {
            var retMsg = new W82RetMsg();
            try
            {

                // Uses the overload that takes only the SQL and parameters; the key is trimmed,
                // and success means only that no exception was raised.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("DELETE dbo.w55class WHERE class_no = @class_no",
                    new SqlParameter("class_no", classNo.Trim()));
                retMsg.State = true;
                retMsg.Msg = "删除成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }


        /// <summary>
        ///  增加大类信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertClassInfo(string classNo, string className)
        {
            var retMsg = new W82RetMsg();
            try
            {

                // create_date comes from the server's GETDATE(), not from the caller; both inputs
                // are trimmed, so a null one throws and is reported with State false.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("INSERT INTO dbo.w55class (class_no,class_name,create_date) VALUES (@class_no,@class_name,GETDATE()) ",
                    new SqlParameter("class_no", classNo.Trim()),
                    new SqlParameter("class_name", className.Trim()));
                retMsg.State = true;
                retMsg.Msg = "插入成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }

        /// <summary>
        ///  编辑品牌信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg EditBrandInfo(string brandNo,string newBrandName)
        {
            var retMsg = new W82RetMsg();
            try
            {
                // Same pattern as EditClassInfo, but with no connection passed in; the row count
                // is not checked.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE dbo.w56brand SET brand_name=@brand_name WHERE brand_no = @brand_no",
                      new SqlParameter("brand_name", newBrandName.Trim()),
                      new SqlParameter("brand_no", brandNo.Trim()));
                retMsg.State = true;
                retMsg.Msg = "修改成功";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }

        /// <summary>
        ///  删除品牌信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg DeleteBrandInfo(string brandNo)
        {
            var retMsg = new W82RetMsg();
            try
            {
                // Deletes by the trimmed brand number; the result does not distinguish a removed
                // row from a number that matched nothing.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("DELETE dbo.w56brand WHERE brand_no = @brand_no",
                          new SqlParameter("brand_no", brandNo.Trim()));

                retMsg.State = true;
                retMsg.Msg = "删除成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }


        /// <summary>
        ///  增加品牌信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertBrandInfo(string brandNo, string brandName)
        {
            var retMsg = new W82RetMsg();
            try
            {

                // Inserts one brand with a server-side create_date; any database error, such as a
                // rejected row, surfaces only through the catch below.
                GlobalHelper._Global.GetDBHelper()
                    .ExecuteNonQuery("INSERT INTO dbo.w56brand (brand_no,brand_name,create_date) VALUES (@brand_no,@brand_name,GETDATE()) ",
                    new SqlParameter("brand_no", brandNo.Trim()),
                    new SqlParameter("brand_name", brandName.Trim()));
                retMsg.State = true;
                retMsg.Msg = "插入成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }

        /// <summary>
        ///  编辑单位信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg EditUnitInfo(string unitNo, string newUnitName)
        {
            var retMsg = new W82RetMsg();
            try
            {

                // Updates only unit_name for the trimmed unit_no; the other columns stay as they
                // are.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("UPDATE dbo.w57unit SET unit_name=@unit_name WHERE unit_no = @unit_no",
                    new SqlParameter("unit_name", newUnitName.Trim()),
                    new SqlParameter("unit_no", unitNo.Trim()));
                retMsg.State = true;
                retMsg.Msg = "修改成功";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }

        /// <summary>
        ///  删除单位信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg DeleteUnitInfo(string unitNo)
        {
            var retMsg = new W82RetMsg();
            try
            {
                // Deletes by the trimmed unit number and reports success unless the command
                // throws.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("DELETE dbo.w57unit WHERE unit_no = @unit_no",
                    new SqlParameter("unit_no", unitNo.Trim()));

                retMsg.State = true;
                retMsg.Msg = "删除成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }


        /// <summary>
        ///  增加单位信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertUnitInfo(string unitNo, string unitName)
        {
            var retMsg = new W82RetMsg();
            try
            {

                // Inserts a unit with create_date set by GETDATE(); inputs are trimmed first.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("INSERT INTO dbo.w57unit (unit_no,unit_name,create_date) VALUES (@unit_no,@unit_name,GETDATE()) ",
                    new SqlParameter("unit_no", unitNo.Trim()),
                    new SqlParameter("unit_name", unitName.Trim()));
                retMsg.State = true;
                retMsg.Msg = "插入成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }

        /// <summary>
        ///  编辑供应商信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg EditSupInfo(string[] editColumns, W82HLSupInfo newSupInfo)
        {
            var retMsg = new W82RetMsg();

            // The SET list is appended to this prefix one column at a time in the loop below.
            string sql = "UPDATE w81sup SET ";

            // Requires a non-empty sup_no and at least one column before any SQL is built;
            // newSupInfo itself is dereferenced here outside any try, so passing null throws to
            // the caller.
            if (string.IsNullOrEmpty(newSupInfo.sup_no) || editColumns == null || editColumns.Count() == 0)
            {
                retMsg.State = false;
                retMsg.Msg = "请设置需修改的供应商信息...";
                return retMsg;
            }

            // Reflection maps each requested column name to a property of the runtime type of
            // newSupInfo.
            Type type = newSupInfo.GetType();

            var parms = new List<SqlParameter>();

            foreach (var column in editColumns)
            {
                // The name is looked up untrimmed and case-sensitively, so each entry must exactly
                // match a public property; otherwise p is null and GetValue throws outside the
                // try, straight to the caller.
                var p = type.GetProperty(column);
                var val = p.GetValue(newSupInfo, null);

                // For editColumns {"sup_name","tel"} the loop produces "UPDATE w81sup SET
                // sup_name=@sup_name,tel=@tel," and the trailing comma is absorbed by the clause
                // added after the loop.
                sql = sql + column.Trim() + "=@" + column.Trim() + ",";

                if (p.PropertyType == typeof(bool))
                {
                    // A bool's ToString gives "True" or "False", which bool.Parse accepts, and the
                    // value is bound as the text "1" or "0".
                    parms.Add(new SqlParameter("@" + column.Trim(), bool.Parse((val.ToString())) ? "1" : "0"));
                }
                else
                {
                    // Null becomes an empty string rather than DBNull, and every other value is
                    // bound as trimmed text, so a decimal 12.50 is sent as "12.50".
                    parms.Add(new SqlParameter("@" + column.Trim(), val == null ? (object)"" : val.ToString().Trim()));
                }
            }



            // Closes the SET list, which the loop left ending in a comma, so the SQL stays valid;
            // every edit also stamps the server time and sets modified to 1.
            sql = sql + "oper_date=GETDATE(),modified=1"
                      + " WHERE sup_no=@sup_no";

            // The key is bound untrimmed, unlike the delete method, so surrounding spaces in
            // sup_no will not match a stored key.
            parms.Add(new SqlParameter("sup_no", newSupInfo.sup_no));

            try
            {
                // Only execution runs inside the try; reflection and SQL-building errors above
                // escape as exceptions instead of becoming State false.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, parms.ToArray());
                retMsg.State = true;
                retMsg.Msg = "修改成功";
                return retMsg;

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
                return retMsg;
            }

        }

        /// <summary>
        ///  删除供应商信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg DeleteSupInfo(string supNo)
        {
            var retMsg = new W82RetMsg();
            try
            {

                // Deletes by the trimmed supplier number; the table has no schema prefix, so it
                // resolves against the connection's default schema.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("DELETE w81sup WHERE sup_no = @sup_no",
              new SqlParameter("sup_no", supNo.Trim()));

                retMsg.State = true;
                retMsg.Msg = "删除成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }


        /// <summary>
        ///  增加供应商信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertSupInfo(W82HLSupInfo supInfo)
        {
            // The cast is needed for GetTransaction; it happens before the try, so a helper of
            // another type throws InvalidCastException to the caller.
            var dbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            // Declared outside the try so the catch can roll back and the finally can pass both to
            // DestroyTrans even when setup fails.
            var trans = default(IDbTransaction);
            var conn = default(IDbConnection);

            List<SqlParameter> parms = new List<SqlParameter>();

            var retMsg = new W82RetMsg();

            // Only an exact midnight of 1900-01-01 is replaced with the current time; 1900-01-01
            // 08:00 would be kept as it is.
            if (supInfo.oper_date.ToString("yyyy-MM-dd HH:mm:ss").Equals("1900-01-01 00:00:00"))
            {
                supInfo.oper_date = DateTime.Now;
            }
            // Replaces default(DateTime), the value an unset oper_date holds; both checks must run
            // before GetInsertSql so the parameters carry the new value.
            if (supInfo.oper_date.ToString("yyyy-MM-dd HH:mm:ss").Equals("0001-01-01 00:00:00"))
            {
                supInfo.oper_date = DateTime.Now;
            }

            // The INSERT text and its parameters are built from supInfo before the transaction
            // starts, and parms is filled through the ref argument.
            string insertSql = "INSERT INTO w81sup" + CreateSqlHelper.GetInsertSql(supInfo, ref parms);

            try
            {
                trans = dbHelper.GetTransaction();
                // The connection is taken from the transaction so the finally can release both
                // together.
                conn = trans.Connection;

                // The existence check runs in the same transaction as the insert, on the trimmed
                // supplier number.
                var c = dbHelper.ExecuteScalar(trans, "SELECT sup_no FROM [w81sup] WHERE sup_no=@sup_no",
                    new SqlParameter("sup_no", supInfo.sup_no.Trim()));
                // An existing supplier counts as success: State is true, the event is logged, and
                // the insert is skipped; the finally still runs.
                if (c != null && !string.IsNullOrEmpty(c.ToString()))
                {
                    retMsg.State = true;
                    retMsg.Msg = string.Format("此供应商:{0}已存在,不可重复插入", supInfo.sup_no.Trim());
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", string.Format("插入供应商接口：此供应商{0}已存在", supInfo.sup_no.Trim()));
                    return retMsg;
                }

                dbHelper.ExecuteNonQuery(trans, insertSql, parms.ToArray());
                retMsg.State = true;
                retMsg.Msg = string.Format("插入供应商成功,{0}", supInfo.sup_no.Trim());
                // Msg is set before Commit, so if Commit throws, the catch overwrites State with
                // false and a failure message.
                trans.Commit();

            }
            catch (Exception ex)
            {
                // The rollback has its own empty catch, so a failed rollback cannot replace the
                // original exception, which is logged next.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch
                {
                }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", string.Format("插入供应商{0}失败,失败原因:", supInfo.sup_no.Trim()) + ex.ToString());
                retMsg.State = false;
                retMsg.Msg = string.Format("插入供应商{0}失败,失败原因:", supInfo.sup_no.Trim()) + ex.ToString();
            }
            finally
            {
                // Runs on every path, including the duplicate return, with conn and trans possibly
                // still null if GetTransaction failed.
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, trans);
            }

            return retMsg;
        }

        /// <summary>
        ///  编辑商品信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg EditItemInfo(string[] editColumns, W82ItemInfo newItem)
        {
            var retMsg = new W82RetMsg();

            // Same building scheme as EditSupInfo, but against dbo.w35item, and without setting
            // modified.
            string sql = "UPDATE dbo.w35item SET ";

            // A missing item_no or an empty column list returns State false before any reflection
            // or database work.
            if (string.IsNullOrEmpty(newItem.item_no) || editColumns == null || editColumns.Count() == 0)
            {
                retMsg.State = false;
                retMsg.Msg = "请设置需修改商品内容...";
                return retMsg;
            }

            Type type = newItem.GetType();

            var parms = new List<SqlParameter>();

            foreach (var column in editColumns)
            {
                // Each entry must exactly match a public property of the runtime item type; a
                // wrong name throws at GetValue, outside the try.
                var p = type.GetProperty(column);
                var value = p.GetValue(newItem, null);

                // For {"item_name"} the SQL becomes "UPDATE dbo.w35item SET
                // item_name=@item_name,oper_date=GETDATE()  WHERE item_no=@item_no".
                sql += column.Trim() + "=@" + column.Trim() + ",";

                if (p.PropertyType != typeof(bool))
                {
                    // Non-bool values are bound as trimmed text, and null as an empty string.
                    parms.Add(new SqlParameter("@" + column.Trim(), value == null ? (object)"" : value.ToString().Trim()));
                }
                else
                {
                    // bool.Parse of "True" or "False" maps the flag to the text "1" or "0".
                    parms.Add(new SqlParameter("@" + column.Trim(), bool.Parse(value.ToString())?"1":"0"));
                }
            }



            sql += "oper_date=GETDATE() "
                    + " WHERE item_no=@item_no";
            // Bound untrimmed, so the key must match the stored item_no exactly.
            parms.Add(new SqlParameter("item_no", newItem.item_no));
            try
            {
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, parms.ToArray());

                retMsg.State = true;
                retMsg.Msg = "修改成功";
                return retMsg;
            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
                return retMsg;
            }

        }

        /// <summary>
        /// Inserts all items in one transaction: the first result with State false rolls back the
        /// whole batch and is returned. Because an existing item returns State true, duplicates do
        /// not stop the batch. An exception also rolls back and is rethrown to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertItemInfos(W82ItemInfo[] itemInfos)
        {
            var dbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            var trans = default(IDbTransaction);
            var conn = default(IDbConnection);
            // Starts as default, so for an empty array the loop never runs, the empty transaction
            // is committed, and this default value is returned.
            W82RetMsg retMsg = default(W82RetMsg);
            try
            {
                trans = dbHelper.GetTransaction();
                conn = trans.Connection;

                foreach (var itemInfo in itemInfos)
                {

                    // On success the returned message comes from the last item only; earlier
                    // items' messages are overwritten.
                    retMsg = InsertItemInfo(trans, itemInfo);
                    if (!retMsg.State)
                    {
                        trans.Rollback();
                        return retMsg;
                    }

                }
                trans.Commit();
            }
            catch
            {
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }

                }
                catch
                {
                }
                // A bare throw keeps the original stack trace after the rollback attempt.
                throw;
            }
            finally
            {
                // Releases the connection and transaction on every path, including after rethrow.
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, trans);
            }
            return retMsg;
        }

        /// <summary>
        /// Single-item form of InsertItemInfos: a State false result rolls back, otherwise the
        /// insert commits; exceptions from validation or SQL building in the private overload reach
        /// the catch here and are rethrown after rollback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertItemInfo(W82ItemInfo itemInfo)
        {
            var dbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            var trans = default(IDbTransaction);
            var conn = default(IDbConnection);
            var retMsg = new W82RetMsg();
            try
            {
                trans = dbHelper.GetTransaction();
                conn = trans.Connection;

                retMsg = InsertItemInfo(trans, itemInfo);
                if (!retMsg.State)
                {
                    trans.Rollback();
                    return retMsg;
                }

                // Commit runs only after the private overload reports State true, which includes
                // the case of an item that already exists.
                trans.Commit();
                return retMsg;
            }
            catch
            {
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }

                }
                catch
                {
                }
                throw;
            }
            finally
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }


        /// <summary>
        ///  增加商品信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static W82RetMsg InsertItemInfo(object trans, object itemInfo)
        {
            var retMsg = new W82RetMsg();

            var parms = new List<SqlParameter>();
            // The SQL is built before validation; if CheckItem fails, it is simply discarded.
            string insertSql = "INSERT INTO w35item" + CreateSqlHelper.GetInsertSql(itemInfo, ref parms);
            //新增商品入库预处理
            retMsg.State = CheckItem(itemInfo, ref retMsg.Msg);
            // CheckItem writes its failure text directly into retMsg.Msg, so the reason reaches
            // the caller unchanged.
            if (!retMsg.State) return retMsg;

            var item = (W82ItemInfo)itemInfo;
            try
            {
                // Runs inside the caller's transaction, with item_no bound untrimmed while the
                // messages below show it trimmed.
                object o = GlobalHelper._Global.GetDBHelper().ExecuteScalar((IDbTransaction)trans,
                    "SELECT item_no FROM w35item WHERE item_no=@item_no",
                    new SqlParameter("item_no", item.item_no));
                // An existing item is logged and reported with State true, so batch callers keep
                // going and still commit.
                if (o != null && !string.IsNullOrEmpty(o.ToString()))
                {
                    retMsg.State = true;
                    retMsg.Msg = string.Format("此商品已存在,不可重复插入,商品编码:{0}", item.item_no.Trim());
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", string.Format("此商品已存在,不可重复插入,商品编码:{0}", item.item_no.Trim()));
                    return retMsg;
                }

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery((IDbTransaction)trans, insertSql, parms.ToArray());
                retMsg.State = true;
                retMsg.Msg = string.Format("插入商品成功,商品编码:{0}", item.item_no.Trim());

            }
            catch (Exception ex)
            {
                // Caught errors are turned into State false, which makes both public callers roll
                // back the transaction.
                retMsg.State = false;
                retMsg.Msg = string.Format("插入商品失败,商品编码：{0},失败原因:", item.item_no.Trim()) + ex.ToString();
            }

            return retMsg;
        }

        /// <summary>
        ///  删除商品信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg DeleteItemInfo(string itemNo)
        {
            var retMsg = new W82RetMsg();
            try
            {

                // Deletes by the trimmed item number and reports success whenever the command does
                // not throw.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("delete dbo.w35item where item_no = @item_no",
                    new SqlParameter("item_no", itemNo.Trim()));

                retMsg.State = true;
                retMsg.Msg = "删除成功！";

            }
            catch (Exception ex)
            {
                retMsg.State = false;
                retMsg.Msg = "服务器有异常，请稍后再试。。。错误信息：" + ex.ToString();
            }

            return retMsg;
        }




        /// <summary>
        ///  插入退厂单信息
        /// </summary>
        /// <remarks>对应收退厂单</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg InsertInOrderInfo(W82ReturnOrderInfo inStockOrderInfo)
        {
            var retMsg = new W82RetMsg();
            var trans = default(IDbTransaction);

            // Both settings must be non-empty, otherwise the method returns before opening any
            // connection.
            string stockno = SettingHelper.GetStockNo();
        
            string supNo = SettingHelper.GetSupNo();
            if (string.IsNullOrEmpty(stockno) || string.IsNullOrEmpty(supNo))
            {
                retMsg.State = false;
                retMsg.Msg = "请设置对接门店和对接供应商，请设置HLXSSetting的配置项";
                return retMsg;
            }
            var parms = new List<SqlParameter>();
            using (var conn = (IDbConnection)GlobalHelper._Global.GetDBHelper().GetConnection())
            {
                try
                {
                    conn.Open();

                    // The value -1 means no number has been found yet; it drives the branch after
                    // the lookup.
                    int winNo = -1;
                    trans = conn.BeginTransaction();
                    // The SELNO value chooses how the window number is obtained; its absence fails
                    // the whole save.
                    var o = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "SELECT sys_value FROM t43syspara WHERE sys_id='SELNO'", null);

                    if (o != null)
                    {
                        object m;
                        // With "Y", the number comes from the command text Get_WinNo; with any
                        // other value, it is the issue_no already recorded for pos 'hlxspost' with
                        // today's yyyy-MM-dd date.
                        if (o.ToString().Trim() == "Y")
                        {
                            m = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "Get_WinNo", null);
                        }
                        else
                        {
                            m = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "SELECT issue_no FROM t66pos WHERE pos_id='hlxspost' AND issue_date='" + DateTime.Now.ToString("yyyy-MM-dd") + "'", null);
                        }
                        if (m != null)
                        {
                            // A non-numeric value makes int.Parse throw, which the outer catch
                            // turns into a rollback and a failure message.
                            winNo = int.Parse(m.ToString());
                        }
                    }
                    else
                    {
                        retMsg.State = false;
                        retMsg.Msg = "数据库S43syspara中未找到SELNO的值";
                        trans.Rollback();
                        return retMsg;
                    }

                    if (winNo == -1)
                    {
                        // In "Y" mode a missing number is an error; in the other mode, Ins_IssueNo
                        // runs and numbering continues from -1.
                        if (o.ToString().Trim() == "Y")
                        {
                            retMsg.State = false;
                            retMsg.Msg = "获取窗口号失败";
                            trans.Rollback();
                            return retMsg;
                        }
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "Ins_IssueNo", null);
                    }

                    // Advances the number: a stored 41 becomes 42, and the -1 sentinel becomes 0.
                    winNo++;
                    if (o.ToString().Trim() == "Y")
                    {
                        // In "Y" mode only issue_no is written back; the other mode also stamps
                        // today's date so the next lookup for today finds this row.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, string.Concat(" UPDATE t66pos SET issue_no = '", winNo, "' WHERE pos_id = 'hlxspost'"), null);
                    }
                    else
                    {
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, string.Concat(" UPDATE t66pos SET issue_no = '", winNo, "',issue_date='", DateTime.Now.ToString("yyyy-MM-dd"), "' WHERE pos_id = 'hlxspost'"), null);
                    }

                    // Reads the number back after the update, inside the same transaction, so it
                    // normally equals winNo as text.
                    object f = GlobalHelper._Global.GetDBHelper().ExecuteScalar(trans, "SELECT issue_no FROM t66pos WHERE pos_id='hlxspost'", null);
                    string sheetNo = "";
                    if (f != null && !string.IsNullOrEmpty(f.ToString()))
                    {
                        sheetNo = f.ToString().Trim();
                    }
                    else
                    {
                        retMsg.State = false;
                        retMsg.Msg = "更新T66POS出现问题。。。";
                        trans.Rollback();
                        return retMsg;
                    }

                    // With winNo 7, issue_no reads back as "7" and the sheet number becomes "RJ7",
                    // the four-digit current year, then "0007".
                    sheetNo = "RJ" + sheetNo + DateTime.Now.ToString("yyyy") + winNo.ToString().PadLeft(4, '0');

                    var master = inStockOrderInfo.OrderMaster;
                    // Validation runs only after the number has been reserved; on failure the
                    // method returns here, before any row is inserted.
                    retMsg.State = CheckSheetMaster(master, ref retMsg.Msg);

                    if (!retMsg.State)
                    {
                        return retMsg;
                    }
                    // Overrides whatever the caller sent for sheet_no, supcust_no, branch_no and
                    // db_no with the generated number, the configured supplier, the configured
                    // store, and "500".
                    master.sheet_no = sheetNo.Trim();
                    master.supcust_no = supNo.Trim();
                    master.branch_no = stockno.Trim();
                    master.db_no =  "500";
                    // The caller's approval flag is saved and cleared, so the master row goes in
                    // unapproved; Upd_ReturnIm is then run after the details only when the flag
                    // was originally true.
                    bool approve_flag = master.approve_flag;
                    if (approve_flag)
                    {
                        master.approve_flag = false;
                    }

                    string insertInOrderMaster = "INSERT INTO w69return_m" + CreateSqlHelper.GetInsertSql(master, ref parms);

                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, insertInOrderMaster, parms.ToArray());
                    // parms is reused for every insert and cleared after each one, so each
                    // statement starts from an empty list.
                    parms.Clear();

                    // A null OrderDetails throws at Count() and reaches the catch; a detail that
                    // fails validation returns its message at once.
                    for (int i = 0; i < inStockOrderInfo.OrderDetails.Count(); i++)
                    {
                        retMsg.State = CheckSheetDetail(inStockOrderInfo.OrderDetails[i], ref retMsg.Msg);
                        if (!retMsg.State)
                        {
                            return retMsg;
                        }
                        inStockOrderInfo.OrderDetails[i].sheet_no = sheetNo.Trim();
                        // Line numbers restart at 1 for each sheet, so the third detail gets
                        // line_no 3, whatever the caller supplied.
                        inStockOrderInfo.OrderDetails[i].line_no = i + 1;
                        string insertInOrderDetail = "INSERT INTO w69return_d" + CreateSqlHelper.GetInsertSql(inStockOrderInfo.OrderDetails[i], ref parms);
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, insertInOrderDetail, parms.ToArray());
                        parms.Clear();
                    }

                    // Upd_ReturnDm runs once, after all details are inserted, on the same
                    // transaction.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "EXEC Upd_ReturnDm '" + sheetNo + "'", null);
                    if (approve_flag)
                    {
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, "EXEC Upd_ReturnIm '" + sheetNo + "'", null);
                    }
                    retMsg.State = true;
                    retMsg.Msg = "保存成功";
                    
                    // Msg is set before Commit; if Commit throws, the catch replaces it with the
                    // failure text.
                    trans.Commit();
                
                    return retMsg;
                }
                catch (Exception ex)
                {
                    retMsg.State = false;
                    retMsg.Msg = "保存失败!" + ex.ToString();
                    if (trans != null)
                    {
                        // The rollback here is not wrapped in its own try, so an exception it
                        // raises leaves this method.
                        trans.Rollback();
                    }
                }

            }
            return retMsg;
        }

        /// <summary>
        ///  下载门店销售流水
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82SaleFlow[] GetBranchSaleFlows(decimal comNo)
        {
            var saleFlows = new List<W82SaleFlow>();
            try
            {
                // The SELECT text is generated from a blank W82SaleFlow; an empty result makes the
                // method return null with no query run.
                string cols = CreateSqlHelper.GetSelectSql(new W82SaleFlow());
                if (string.IsNullOrEmpty(cols)) return null;

                // The generated text must end in a WHERE clause that accepts an extra AND; comNo 3
                // appends " AND com_no='3'".
                cols += string.Format(" AND com_no='{0}'", comNo);

                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, cols, null);
                    if ((ds != null && ds.Tables.Count != 0) || ds.Tables[0].Rows.Count > 0)
                    {
                        W82SaleFlow saleFlow;
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            saleFlow = new W82SaleFlow();
                            // SetVal fills the new object from the row's columns, and its result
                            // is cast back to W82SaleFlow.
                            saleFlow = (W82SaleFlow)CreateSqlHelper.SetVal(saleFlow, dr);
                            saleFlows.Add(saleFlow);
                        }
                        // Returns an array when rows were mapped; every other path, including any
                        // logged exception, returns null.
                        return saleFlows.ToArray();
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", "下载门店销售流水接口：" + ex.ToString());
                
            }
            return null;
        }

        /// <summary>
        ///  下载门店销售支付流水接口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82PayFlow[] GetBranchPayFlows(decimal comNo)
        {
            var payFlows = new List<W82PayFlow>();
            try
            {
                // Same flow as GetBranchSaleFlows, built from a blank W82PayFlow.
                string cols = CreateSqlHelper.GetSelectSql(new W82PayFlow());
                if (string.IsNullOrEmpty(cols)) return null;
                cols += string.Format(" AND com_no='{0}'", comNo);

                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, cols, null);
                    if ((ds != null && ds.Tables.Count != 0) || ds.Tables[0].Rows.Count > 0)
                    {
                        W82PayFlow payFlow;
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            payFlow = new W82PayFlow();
                            // Each payment row is mapped onto a fresh object, so no two entries
                            // share state.
                            payFlow = (W82PayFlow)CreateSqlHelper.SetVal(payFlow, dr);
                            payFlows.Add(payFlow);
                        }
                        return payFlows.ToArray();
                    }
                    // Null is returned both when no table comes back and when an exception is
                    // logged, so callers cannot tell these cases apart.
                    return null;
                }
            }
            catch (Exception ex)
            {

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", "下载门店销售支付流水接口：" + ex.ToString());
               
            }
            return null;
        }

        /// <summary>
        ///  下载门店收货单信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82InOrderInfo[] GetInStockOrders(DateTime startDate, DateTime endDate)
        {
            var orderInfos = new List<W82InOrderInfo>();
            try
            {
                string cols = CreateSqlHelper.GetSelectSql(new W82InOrderMaster());
                if (string.IsNullOrEmpty(cols)) return null;

                // Both bounds are formatted as dates without a time, and BETWEEN includes both
                // ends, so the range runs from midnight of startDate to midnight of endDate.
                string date = string.Format(" AND [oper_date]  BETWEEN '{0}' AND '{1}'", startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"));

                cols += date;


                string detailCols = CreateSqlHelper.GetSelectSql(new W82InOrderDetail());
                // The join names t2 for the detail side, so the generated detail query must use
                // that alias; the same date filter then limits details to masters in the range.
                detailCols += " INNER JOIN w69in_m t1 WITH(NOLOCK) ON t1.sheet_no=t2.sheet_no" + date;

                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    DataSet dsInOrderMaster = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, cols, null);
                    // Both queries run on the one open connection, one after the other, before any
                    // mapping begins.
                    DataSet dsInOrderDetail = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, detailCols, null);

                    if ((dsInOrderMaster != null && dsInOrderMaster.Tables.Count != 0) || dsInOrderMaster.Tables[0].Rows.Count > 0)
                    {
                        if ((dsInOrderDetail != null && dsInOrderDetail.Tables.Count != 0) ||
                       dsInOrderDetail.Tables[0].Rows.Count > 0)
                        {
                            var orderInfo = new W82InOrderInfo();
                            W82InOrderMaster orderMaster;
                            List<W82InOrderDetail> orderDetails;
                            W82InOrderDetail orderDetail;
                            DataRow[] drDetails;
                            foreach (DataRow dr in dsInOrderMaster.Tables[0].Rows)
                            {
                                orderMaster = new W82InOrderMaster();
                                orderMaster = (W82InOrderMaster)CreateSqlHelper.SetVal(orderMaster, dr);
                                orderInfo = new W82InOrderInfo();
                                // A master without sheet_no ends the whole download with null,
                                // discarding the orders already built.
                                if (string.IsNullOrEmpty(orderMaster.sheet_no)) return null;

                                orderInfo.OrderMaster = orderMaster;
                                orderDetails = new List<W82InOrderDetail>();

                                // Details are matched in memory by sheet_no with DataTable.Select,
                                // once per master row.
                                drDetails =
                                    dsInOrderDetail.Tables[0].Select(string.Format("[sheet_no]='{0}'",
                                        orderMaster.sheet_no));
                                foreach (DataRow row in drDetails)
                                {
                                    orderDetail = new W82InOrderDetail();
                                    orderDetail = (W82InOrderDetail)CreateSqlHelper.SetVal(orderDetail, row);
                                    // A detail row without sheet_no also ends the whole download
                                    // with null.
                                    if (string.IsNullOrEmpty(orderDetail.sheet_no)) return null;
                                    orderDetails.Add(orderDetail);
                                }
                                // A master with no matching detail rows still gets an empty
                                // details array.
                                orderInfo.OrderDetails = orderDetails.ToArray();
                                orderInfos.Add(orderInfo);
                            }
                            return orderInfos.ToArray();
                        }
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", "下载门店收货单信息接口：" + ex.ToString());
                
            }
            return null;
        }

        /// <summary>
        ///  下载门店退厂单信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82ReturnOrderInfo[] GetReturnOrders(DateTime startDate, DateTime endDate)
        {
            var orderInfos = new List<W82ReturnOrderInfo>();
            try
            {
                string cols = CreateSqlHelper.GetSelectSql(new W82ReturnOrderMaster());
                if (string.IsNullOrEmpty(cols)) return null;

                // startDate and endDate are inserted with their default ToString form, which
                // includes the time of day and follows the current culture.
                string date = string.Format(" AND [oper_date]  BETWEEN '{0}' AND '{1}'", startDate, endDate);

                cols += date;


                string detailCols = CreateSqlHelper.GetSelectSql(new W82ReturnOrderDetail());

                // Same join scheme as GetInStockOrders, this time against w69return_m.
                detailCols += " INNER JOIN w69return_m t1 WITH(NOLOCK) ON t1.sheet_no=t2.sheet_no " + date;

                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Open();
                    DataSet dsInOrderMaster = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, cols, null);
                    DataSet dsInOrderDetail = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(conn, detailCols, null);

                    if ((dsInOrderMaster != null && dsInOrderMaster.Tables.Count != 0) || dsInOrderMaster.Tables[0].Rows.Count > 0)
                    {
                        if ((dsInOrderDetail != null && dsInOrderDetail.Tables.Count != 0) ||
                       dsInOrderDetail.Tables[0].Rows.Count > 0)
                        {
                            var orderInfo = new W82ReturnOrderInfo();
                            W82ReturnOrderMaster orderMaster;
                            List<W82ReturnOrderDetail> orderDetails;
                            W82ReturnOrderDetail orderDetail;
                            DataRow[] drDetails;
                            foreach (DataRow dr in dsInOrderMaster.Tables[0].Rows)
                            {
                                orderMaster = new W82ReturnOrderMaster();
                                orderMaster = (W82ReturnOrderMaster)CreateSqlHelper.SetVal(orderMaster, dr);
                                orderInfo = new W82ReturnOrderInfo();
                                // As with receiving orders, a master without sheet_no aborts the
                                // whole result with null.
                                if (string.IsNullOrEmpty(orderMaster.sheet_no)) return null;
                                orderInfo.OrderMaster = orderMaster;
                                orderDetails = new List<W82ReturnOrderDetail>();
                                drDetails =
                                    dsInOrderDetail.Tables[0].Select(string.Format("[sheet_no]='{0}'",
                                        orderMaster.sheet_no));
                                foreach (DataRow row in drDetails)
                                {
                                    orderDetail = new W82ReturnOrderDetail();
                                    orderDetail = (W82ReturnOrderDetail)CreateSqlHelper.SetVal(orderDetail, row);
                                    // A detail row lacking sheet_no also makes the method return
                                    // null, not a partial list.
                                    if (string.IsNullOrEmpty(orderDetail.sheet_no)) return null;
                                    orderDetails.Add(orderDetail);
                                }
                                orderInfo.OrderDetails = orderDetails.ToArray();
                                orderInfos.Add(orderInfo);
                            }
                            return orderInfos.ToArray();
                        }
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("PELVORAPortHelper", "下载门店退厂单信息异常：" + ex.ToString());

            }
            return null;
        }

        #endregion

        #region  私有方法


        /// <summary>
        ///  对退厂单主表作预处理
        /// </summary>
        /// <returns>
        /// true:验证成功,false:否则为失败
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckSheetMaster(W82ReturnOrderMaster master, ref string msg)
        {

            // Dates are compared by day only, so any time on 0001-01-01 or 1900-01-01 counts as
            // empty; the checks run in this order and the first failure sets msg.
            if (DateTime.MinValue.ToString("yyyy-MM-dd").Equals(master.work_date.ToString("yyyy-MM-dd"))
                || "1900-01-01".Equals(master.work_date.ToString("yyyy-MM-dd")))
            {
                msg = "业务时间不能为空";
                return false;
            }
            if (DateTime.MinValue.ToString("yyyy-MM-dd").Equals(master.oper_date.ToString("yyyy-MM-dd"))
                || "1900-01-01".Equals(master.oper_date.ToString("yyyy-MM-dd")))
            {
                msg = "操作时间不能为空";
                return false;
            }
            if (DateTime.MinValue.ToString("yyyy-MM-dd").Equals(master.pay_date.ToString("yyyy-MM-dd"))
                || "1900-01-01".Equals(master.pay_date.ToString("yyyy-MM-dd")))
            {
                msg = "付款时间不能为空";
                return false;
            }
            // oper_id is the only text field of the master that is checked; other fields pass
            // through as sent.
            if (string.IsNullOrEmpty(master.oper_id))
            {
                msg = "操作员ID不能为空";
                return false;
            }
            return true;
        }



        /// <summary>
        ///  对退厂单明细作预处理
        /// </summary>
        /// <returns>
        /// true:验证成功,false:否则为失败
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckSheetDetail(W82ReturnOrderDetail detail, ref string msg)
        {
            // item_no is the only detail field checked; sheet_no and line_no are overwritten by
            // the caller afterwards.
            if (string.IsNullOrEmpty(detail.item_no))
            {
                msg = "商品编码item_no不能为空";
                return false;
            }

            return true;
        }

        /// <summary>
        ///  对商品作预处理
        /// </summary>
        /// <returns>
        /// true:验证成功,false:否则为失败
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckItem(object item, ref string msg)
        {
            DateTime? dateTime;

            // Null or a 1900-01-01 date is rejected; unlike CheckSheetMaster, 0001-01-01 is not
            // caught here.
            dateTime = ((W82ItemInfo)item).create_date;
            if (dateTime == null || dateTime.Value.ToString("yyyy-MM-dd") == "1900-01-01")
            {
                msg = "创建时间create_date不能为空";
                return false;
            }

            // oper_date follows the same rule as create_date and is checked second.
            dateTime = ((W82ItemInfo)item).oper_date;
            if (dateTime == null || dateTime.Value.ToString("yyyy-MM-dd") == "1900-01-01")
            {
                msg = "操作时间不能为空";
                return false;
            }

            // The text fields are checked in order: item_no, item_subno, class_no, brand_no; the
            // first empty one sets msg and stops.
            if (string.IsNullOrEmpty(((W82ItemInfo)item).item_no))
            {
                msg = "商品编码不能为空";
                return false;
            }

            if (string.IsNullOrEmpty(((W82ItemInfo)item).item_subno))
            {
                msg = "条码不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(((W82ItemInfo)item).class_no))
            {
                msg = "商品类别（大类）不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(((W82ItemInfo)item).brand_no))
            {
                msg = "商品品牌不能为空";
                return false;
            }

            // Reached only when every check passes; msg keeps whatever value it had on entry.
            return true;
        }

        #endregion
    }
}
