/*
 * Takes batches of affiliate data (classes, suppliers, items, JxcFlow records, unapproved JxcFlow
 * records and stock levels) and writes them to a SQL Server database, using one transaction per
 * call. Each public Upload method runs the same steps in order. AuthenCheck checks the affiliate
 * number and password against the database. The payload array is then rejected if it is null or
 * empty. Next, CheckRegister.ApplyUsersMiddleWare must accept the affiliate. Only then is a
 * transaction opened and the rows written. Every outcome, including failures, is turned into a
 * DCResult by the two GetResult overloads instead of being thrown. The only shared state is the
 * database helper taken from GlobalHelper._Global on each call.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// Stateless static helper: every method works only from its arguments and the global database
    /// helper, so calls need no setup and hold nothing between requests.
    /// </summary>
    public class JMDUploadDataHelper
	{
        /// <summary>
        /// Writes one class row per AffiliateClass. The SQL is built as a single text batch, not
        /// run once per row, so all rows go to the server in one ExecuteNonQuery inside one
        /// transaction.
        /// </summary>
        public static DCResult UploadClasses(ClassRequest request)
        {
            DCResultCode code;

            // Authentication runs before the payload is inspected. A bad or missing Auth is
            // therefore reported even when ItemClasses is also null.
            code = AuthenCheck(request.Auth);
            if (code != DCResultCode.Success)
            {
                return GetResult(code);
            }

            if (request.ItemClasses == null)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            // An empty array gets the same ParameterIsNull code as a null one, so no transaction
            // is opened for zero rows.
            if ((request.ItemClasses as AffiliateClass[]).Length == 0)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            string retMsg = "";
            // The affiliate number is passed as both arguments. On refusal, retMsg is appended to
            // the AuthenFaild description by the two-argument GetResult.
            if (!CheckRegister.ApplyUsersMiddleWare(request.Auth.AffiliateNo, request.Auth.AffiliateNo, ref retMsg))
            {
                return GetResult(DCResultCode.AuthenFaild, retMsg);
            }

            // The statement text comes from ConstLib and is used as a composite format string.
            // Placeholders {0}, {1} and {2} take the escaped affiliate number, class_no and
            // class_name.
            string sql = (string)ConstLib.lEelK2[1487354*2-2974708];
            MSSqlDbExecutor oraDB = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

             // One formatted copy of the template is appended per class with no separator added
             // here. For example, three classes yield three statements back to back in one batch.
             StringBuilder sbSql = new StringBuilder();
             foreach (AffiliateClass item in (AffiliateClass[])request.ItemClasses)
             {
                 sbSql.AppendFormat(
                     sql,
                     EscapeSqlValue(request.Auth.AffiliateNo),
                     EscapeSqlValue(item.class_no), EscapeSqlValue(item.class_name)
                     );
             }

             // Declared outside the try so the finally block can release them whether the batch
             // succeeds or fails.
             IDbTransaction tx = null;
             IDbConnection conn = null;
             try
             {
                 tx = oraDB.GetTransaction();
                 // The connection is read right after the transaction starts. ADO.NET transactions
                 // such as SqlTransaction clear their Connection once committed or rolled back, so
                 // reading it later in finally could yield null.
                 conn = tx.Connection;

                 oraDB.ExecuteNonQuery(tx,sbSql.ToString());

                 // Commit runs before the success result is built. The finally block still runs
                 // after this return value is computed.
                 tx.Commit();

                 return GetResult(DCResultCode.Success);
             }
             catch (Exception err)
             {
                 // The rollback is wrapped in its own try so that a failing rollback cannot
                 // replace the original exception, which is still logged and returned below.
                 try
                 {
                     if (tx != null)
                     {
                         tx.Rollback();
                     }
                 }
                 catch
                 {
                 }

                 Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JMDUploadDataHelper", "UploadClasses " + err.ToString());

                 // The caller gets UnknowError with the full exception text, stack trace included,
                 // appended after the enum description.
                 return GetResult(DCResultCode.UnknowError, err.ToString());
             }
             finally
             {
                 // Releases both the transaction and its connection on success, on a caught
                 // failure, and on every return inside the try.
                 Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn,tx);
             }
        }

        /// <summary>
        /// Same flow as UploadClasses, for suppliers: one batch built from the template, with
        /// sup_no and sup_name in placeholders {1} and {2}.
        /// </summary>
        public static DCResult UploadSuppliers(SupplierRequest request)
        {
            DCResultCode code;

            code = AuthenCheck(request.Auth);
            if (code != DCResultCode.Success)
            {
                return GetResult(code);
            }

            if (request.Suppliers == null)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            if ((request.Suppliers as AffiliateSupplier[]).Length == 0)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            string retMsg = "";
            if (!CheckRegister.ApplyUsersMiddleWare(request.Auth.AffiliateNo, request.Auth.AffiliateNo, ref retMsg))
            {
                return GetResult(DCResultCode.AuthenFaild, retMsg);
            }

            // The supplier statement template also comes from ConstLib and is formatted once per
            // supplier with EscapeSqlValue-quoted values.
            string sql = (string)ConstLib.lEelK2[1488568*2-2977136];
            MSSqlDbExecutor oraDB = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            StringBuilder sbSql = new StringBuilder();
            foreach (AffiliateSupplier item in (AffiliateSupplier[])request.Suppliers)
            {
                sbSql.AppendFormat(
                    sql,
                    EscapeSqlValue(request.Auth.AffiliateNo),
                    EscapeSqlValue(item.sup_no), EscapeSqlValue(item.sup_name)
                    );
            }

            IDbTransaction tx = null;
            IDbConnection conn = null;
            try
            {
                tx = oraDB.GetTransaction();
                conn = tx.Connection;

                oraDB.ExecuteNonQuery(tx, sbSql.ToString());

                tx.Commit();

                return GetResult(DCResultCode.Success);
            }
            catch (Exception err)
            {
                try
                {
                    if (tx != null)
                    {
                        tx.Rollback();
                    }
                }
                catch
                {
                }

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JMDUploadDataHelper", "UploadSuppliers " + err.ToString());

                return GetResult(DCResultCode.UnknowError, err.ToString());
            }
            finally
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, tx);
            }
        }

        /// <summary>
        /// Writes item rows through a parameterized statement run once per item, all on the same
        /// transaction. A failure on any row rolls back the rows written before it. For example, if
        /// row 5 of 10 fails, rows 1 to 4 are undone.
        /// </summary>
        public static DCResult UploadItems(ItemRequest request)
        {
            DCResultCode code;

            code = AuthenCheck(request.Auth);
            if (code != DCResultCode.Success)
            {
                return GetResult(code);
            }

            if (request.Items == null)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            if ((request.Items as AffiliateItem[]).Length == 0)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            string retMsg = "";
            if (!CheckRegister.ApplyUsersMiddleWare(request.Auth.AffiliateNo, request.Auth.AffiliateNo, ref retMsg))
            {
                return GetResult(DCResultCode.AuthenFaild, retMsg);
            }

            // The same statement text is reused for every item. Only the parameter values change
            // between executions.
            string sql = (string)ConstLib.lEelK2[1489954*2-2979908];
            MSSqlDbExecutor oraDB = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            IDbTransaction tx = null;
            IDbConnection conn = null;
            try
            {
                tx = oraDB.GetTransaction();
                conn = tx.Connection;

                foreach (AffiliateItem item in (AffiliateItem[])request.Items)
                {
                    // The affiliate number is always taken from the authenticated request, not
                    // from the item. Every row is therefore stored under the caller's own
                    // affiliate.
                    oraDB.ExecuteNonQuery(tx, sql, new SqlParameter((string)ConstLib.lEelK2[1490552 * 2 - 2981104], request.Auth.AffiliateNo),
                   new SqlParameter((string)ConstLib.lEelK2[222960 * 2 - 445920], item.item_no),
                   new SqlParameter((string)ConstLib.lEelK2[1490582 * 2 - 2981164], item.barcode_no == null ? DBNull.Value : (object)item.barcode_no),
                   new SqlParameter((string)ConstLib.lEelK2[1059556 * 2 - 2119112], item.unit_no == null ? DBNull.Value : (object)item.unit_no),
                   new SqlParameter((string)ConstLib.lEelK2[1490608 * 2 - 2981216],item.item_name == null ? DBNull.Value : (object)item.item_name),
                   new SqlParameter((string)ConstLib.lEelK2[1058978*2-2117956],item.class_no == null ? DBNull.Value : (object)item.class_no),
                   new SqlParameter((string)ConstLib.lEelK2[1060598*2-2121196],item.sup_no == null? DBNull.Value : (object)item.sup_no),
                   new SqlParameter((string)ConstLib.lEelK2[1490632*2-2981264], item.in_price),
                   new SqlParameter((string)ConstLib.lEelK2[1490654*2-2981308], item.sale_price),
                   new SqlParameter((string)ConstLib.lEelK2[1490680*2-2981360], item.vip_price));
                }

                tx.Commit();

                return GetResult(DCResultCode.Success);
            }
            catch (Exception err)
            {
                try
                {
                    if (tx != null)
                    {
                        tx.Rollback();
                    }
                }
                catch
                {
                }

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JMDUploadDataHelper", "UploadItems " + err.ToString());

                return GetResult(DCResultCode.UnknowError, err.ToString());
            }
            finally
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, tx);
            }
        }

        /// <summary>
        /// Writes JxcFlow rows, one parameterized execution per record, inside a single
        /// transaction. The error handling is the same as in UploadItems.
        /// </summary>
        public static DCResult UploadJxcflows(JxcflowRequest request)
        {
            DCResultCode code;

            code = AuthenCheck(request.Auth);
            if (code != DCResultCode.Success)
            {
                return GetResult(code);
            }

            if (request.JxcFlows == null)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            if ((request.JxcFlows as JxcFlow[]).Length == 0)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            string retMsg = "";
            if (!CheckRegister.ApplyUsersMiddleWare(request.Auth.AffiliateNo, request.Auth.AffiliateNo, ref retMsg))
            {
                return GetResult(DCResultCode.AuthenFaild, retMsg);
            }

            // This statement takes fourteen parameters. The affiliate number comes from Auth and
            // the other thirteen come from each JxcFlow.
            string sql = (string)ConstLib.lEelK2[1489276 * 2 - 2978552];
            MSSqlDbExecutor oraDB = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            IDbTransaction tx = null;
            IDbConnection conn = null;
            try
            {
                tx = oraDB.GetTransaction();
                conn = tx.Connection;

                foreach (JxcFlow item in (JxcFlow[])request.JxcFlows)
                {
                    oraDB.ExecuteNonQuery(tx, sql, new SqlParameter((string)ConstLib.lEelK2[1490552 * 2 - 2981104], request.Auth.AffiliateNo),
                    new SqlParameter((string)ConstLib.lEelK2[38222*2-76444], item.branch_no),
                    new SqlParameter((string)ConstLib.lEelK2[222960 * 2 - 445920], item.item_no),
                    new SqlParameter((string)ConstLib.lEelK2[1076044 * 2 - 2152088], item.trans_date),
                    new SqlParameter((string)ConstLib.lEelK2[1073512 * 2 - 2147024], item.trans_type),
                    new SqlParameter((string)ConstLib.lEelK2[1065352 * 2 - 2130704], item.supcust_no == null ? DBNull.Value : (object)item.supcust_no),
                    new SqlParameter((string)ConstLib.lEelK2[1076392 * 2 - 2152784], item.trans_qty),
                    new SqlParameter((string)ConstLib.lEelK2[1068376*2-2136752], item.trans_price),
                    new SqlParameter((string)ConstLib.lEelK2[1059734*2-2119468], item.trans_amt),
                    new SqlParameter((string)ConstLib.lEelK2[1068728*2-2137456], item.current_costpx),
                    new SqlParameter((string)ConstLib.lEelK2[1068108*2-2136216], item.current_inpx),
                    new SqlParameter((string)ConstLib.lEelK2[1068898*2-2137796], item.current_salepx),
                    new SqlParameter((string)ConstLib.lEelK2[1076432*2-2152864], item.current_stockqty),
                    new SqlParameter((string)ConstLib.lEelK2[1069724*2-2139448], item.original_com_no)
                    );
                }

                tx.Commit();

                return GetResult(DCResultCode.Success);
            }
            catch (Exception err)
            {
                try
                {
                    if (tx != null)
                    {
                        tx.Rollback();
                    }
                }
                catch
                {
                }

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JMDUploadDataHelper", "UploadJxcflows " + err.ToString());

                return GetResult(DCResultCode.UnknowError, err.ToString());
            }
            finally
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, tx);
            }
        }

        /// <summary>
        /// Same parameter names, order and null handling as UploadJxcflows. Only the statement
        /// taken from ConstLib differs, and the source is UnapprovedJxcFlow records.
        /// </summary>
        public static DCResult UploadUnapprovedJxcflows(JxcflowUnapproveRequest request)
        {
            DCResultCode code;

            code = AuthenCheck(request.Auth);
            if (code != DCResultCode.Success)
            {
                return GetResult(code);
            }

            if (request.UnapprovedJxcFlows == null)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            if ((request.UnapprovedJxcFlows as UnapprovedJxcFlow[]).Length == 0)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            string retMsg = "";
            if (!CheckRegister.ApplyUsersMiddleWare(request.Auth.AffiliateNo, request.Auth.AffiliateNo, ref retMsg))
            {
                return GetResult(DCResultCode.AuthenFaild, retMsg);
            }

            // This statement differs from the one UploadJxcflows uses. The parameter list built
            // below is the same as in that method.
            string sql = (string)ConstLib.lEelK2[1490746*2-2981492];
            MSSqlDbExecutor oraDB = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            IDbTransaction tx = null;
            IDbConnection conn = null;
            try
            {
                tx = oraDB.GetTransaction();
                conn = tx.Connection;

                foreach (UnapprovedJxcFlow item in (UnapprovedJxcFlow[])request.UnapprovedJxcFlows)
                {
                    // Fourteen parameters per row, built exactly as in UploadJxcflows. If the flow
                    // fields change, both methods must be kept in step.
                    oraDB.ExecuteNonQuery(tx, sql, new SqlParameter((string)ConstLib.lEelK2[1490552 * 2 - 2981104], request.Auth.AffiliateNo),
                    new SqlParameter((string)ConstLib.lEelK2[38222 * 2 - 76444], item.branch_no),
                    new SqlParameter((string)ConstLib.lEelK2[222960 * 2 - 445920], item.item_no),
                    new SqlParameter((string)ConstLib.lEelK2[1076044 * 2 - 2152088], item.trans_date),
                    new SqlParameter((string)ConstLib.lEelK2[1073512 * 2 - 2147024], item.trans_type),
                    new SqlParameter((string)ConstLib.lEelK2[1065352 * 2 - 2130704], item.supcust_no == null ? DBNull.Value : (object)item.supcust_no),
                    new SqlParameter((string)ConstLib.lEelK2[1076392 * 2 - 2152784], item.trans_qty),
                    new SqlParameter((string)ConstLib.lEelK2[1068376 * 2 - 2136752], item.trans_price),
                    new SqlParameter((string)ConstLib.lEelK2[1059734 * 2 - 2119468], item.trans_amt),
                    new SqlParameter((string)ConstLib.lEelK2[1068728 * 2 - 2137456], item.current_costpx),
                    new SqlParameter((string)ConstLib.lEelK2[1068108 * 2 - 2136216], item.current_inpx),
                    new SqlParameter((string)ConstLib.lEelK2[1068898 * 2 - 2137796], item.current_salepx),
                    new SqlParameter((string)ConstLib.lEelK2[1076432 * 2 - 2152864], item.current_stockqty),
                    new SqlParameter((string)ConstLib.lEelK2[1069724 * 2 - 2139448], item.original_com_no)
                    );
                }

                tx.Commit();

                return GetResult(DCResultCode.Success);
            }
            catch (Exception err)
            {
                try
                {
                    if (tx != null)
                    {
                        tx.Rollback();
                    }
                }
                catch
                {
                }

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JMDUploadDataHelper", "UploadUnapprovedJxcflows " + err.ToString());

                return GetResult(DCResultCode.UnknowError, err.ToString());
            }
            finally
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, tx);
            }
        }

        /// <summary>
        /// Writes stock quantities per branch and item, one execution per pt_affiliate_stock row,
        /// all in one transaction.
        /// </summary>
        public static DCResult UploadStock(StockRequest request)
        {   
            DCResultCode code;

            code = AuthenCheck(request.Auth);
            if (code != DCResultCode.Success)
            {
                return GetResult(code);
            }

            if (request.Stocks == null)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            if ((request.Stocks as pt_affiliate_stock[]).Length == 0)
            {
                return GetResult(DCResultCode.ParameterIsNull);
            }

            string retMsg = "";
            if (!CheckRegister.ApplyUsersMiddleWare(request.Auth.AffiliateNo, request.Auth.AffiliateNo, ref retMsg))
            {
                return GetResult(DCResultCode.AuthenFaild, retMsg);
            }

            string sql = (string)ConstLib.lEelK2[1488190*2-2976380];
            MSSqlDbExecutor oraDB = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            IDbTransaction tx = null;
            IDbConnection conn = null;
            try
            {
                tx = oraDB.GetTransaction();
                conn = tx.Connection;

                foreach (pt_affiliate_stock item in (pt_affiliate_stock[])request.Stocks)
                {
                    // Four parameters per row: the affiliate number from Auth, plus branch_no,
                    // item_no and stock_qty from the row.
                    oraDB.ExecuteNonQuery(tx, sql, new SqlParameter((string)ConstLib.lEelK2[1490552 * 2 - 2981104], request.Auth.AffiliateNo),
                    new SqlParameter((string)ConstLib.lEelK2[38222 * 2 - 76444], item.branch_no),
                    new SqlParameter((string)ConstLib.lEelK2[222960 * 2 - 445920], item.item_no),
                    new SqlParameter((string)ConstLib.lEelK2[1093756 * 2 - 2187512], item.stock_qty));
                }

                tx.Commit();

                return GetResult(DCResultCode.Success);
            }
            catch (Exception err)
            {
                try
                {
                    if (tx != null)
                    {
                        tx.Rollback();
                    }
                }
                catch
                {
                }

                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("JMDUploadDataHelper", "UploadStock " + err.ToString());

                return GetResult(DCResultCode.UnknowError, err.ToString());
            }
            finally
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(conn, tx);
            }
        }   

        /// <summary>
        /// Returns Success only when a database lookup with the affiliate number and password
        /// returns a non-null scalar. A null auth or an empty AffiliateNo gives ParameterError. A
        /// null scalar gives AuthenFaild. Any exception is logged and gives UnknowError, so callers
        /// never see the exception itself.
        /// </summary>
        private static DCResultCode AuthenCheck(object auth)
        {
            DCResultCode code;
            try
            {
                if (auth == null)
                {
                    code = DCResultCode.ParameterError;
                }
                else
                {
                    // The object parameter is cast to AuthInfo. AffiliateNo is checked for null or
                    // empty before any database call is made.
                    if (string.IsNullOrEmpty(((AuthInfo)auth).AffiliateNo))
                    {
                        code = DCResultCode.ParameterError;
                    }
                    else
                    {
                        string sql = (string)ConstLib.lEelK2[1490102*2-2980200];
                        DbExecutor oraDB = (DbExecutor)GlobalHelper._Global.GetDBHelper();

                        // Only whether the result is null matters: any returned value, whatever
                        // its content, counts as a match for the affiliate and password pair.
                        object sRet = oraDB.ExecuteScalar(sql,
                            new System.Data.SqlClient.SqlParameter((string)ConstLib.lEelK2[1490552*2-2981104], ((AuthInfo)auth).AffiliateNo),
                            new System.Data.SqlClient.SqlParameter((string)ConstLib.lEelK2[1094032*2-2188064], ((AuthInfo)auth).Password));

                        if (sRet == null)
                        {
                            code = DCResultCode.AuthenFaild;
                        }
                        else
                        {
                            code = DCResultCode.Success;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The error is logged under the source name "AuthenCheck", unlike the upload
                // methods, which log under the class name.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("AuthenCheck", "AuthenCheck " + err.ToString());
                code = DCResultCode.UnknowError;

            }

            return code;
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal in the format
        /// templates. For example, a'b becomes a''b. Null stays null, and the format string then
        /// inserts an empty string in its place.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Builds the base result, then appends a ConstLib separator and errMsg when errMsg is a
        /// non-empty string. For example, AuthenFaild with retMsg "x" gives Msg equal to the
        /// AuthenFaild description, then the separator, then "x". A null or empty errMsg leaves the
        /// description unchanged.
        /// </summary>
        private static DCResult GetResult(DCResultCode code, object errMsg)
        {
            DCResult retResult = GetResult(code);

            if (!string.IsNullOrEmpty((string)errMsg))
            {
                retResult.Msg += ((string)ConstLib.lEelK2[80182*2-160364]) + errMsg.ToString();
            }

            return retResult;
        }

        /// <summary>
        /// Fills RtnNO with the enum's integer value and RtnCode with its name. For any code other
        /// than Success, Msg is set to the description attached to that enum value; Success gets an
        /// empty Msg.
        /// </summary>
        private static DCResult GetResult(DCResultCode code)
        {
            DCResult retResult = new DCResult();
            retResult.RtnNO = (int)code;
            retResult.RtnCode = code.ToString();
            if (code != DCResultCode.Success)
            {
                // The description is looked up by the numeric code through
                // Tiger.Utility.DescriptionEnumConverter against the DCResultCode type.
                retResult.Msg = Tiger.Utility.DescriptionEnumConverter.GetString(typeof(Ixdenex.MiddleWare.Models.DCResultCode), retResult.RtnNO);
            }
            else
            {
                retResult.Msg = "";
            }

            return retResult;
        }
    }
}
