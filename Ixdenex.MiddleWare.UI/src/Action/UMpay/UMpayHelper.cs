/*
 * Loads, saves and clears payment-link settings. The settings are stored as code/value rows in
 * TB_OptionCode_Location, with matching label rows in TB_Option_Code, and all access goes through
 * the global database helper. One shared instance is kept in a static Object field, read back
 * through the _UMPayHelper cast and replaced by Reload. GetDatabaseSettingInfo maps rows into a
 * UMPaySettingInfo by code, and SaveSetting writes that object back in one transaction, calling
 * BranchOpen first when branch mode is on. Close clears the branch values, with a different path
 * for each product type. SQL is built by string concatenation, with ToSqlText doubling quotes in
 * text values, and exceptions raised inside the try blocks come back as a false return plus the
 * ref message.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.UMpay
{
    class UMpayHelper
    {
        /// <summary>
        /// The instance is typed as Object, so every read goes through the cast in _UMPayHelper. It
        /// is created when the class is initialized, so the property returns an instance even
        /// before any Reload call.
        /// </summary>
        private static Object _umpayHelper = new UMpayHelper();

        /// <summary>
        /// Only the static field is replaced. A caller that kept the reference returned earlier by
        /// _UMPayHelper keeps using the old instance.
        /// </summary>
        public static void Reload()
        {
            _umpayHelper = new UMpayHelper();            
        }

        private Object umpay;

        public static UMpayHelper _UMPayHelper
        {
            get { return (UMpayHelper)_umpayHelper; }
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling every quote. Null
        /// becomes an empty string, so the result is never null; for example, O'Neil becomes
        /// O''Neil.
        /// </summary>
        private static string ToSqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Writes url into the Z9004 value row and returns true once its own transaction commits.
        /// SaveSetting calls this before opening its own transaction, so a later failure in
        /// SaveSetting does not undo this write.
        /// </summary>
        public bool BranchOpen(string url, ref string message)
        {
            MSSqlDbExecutor db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction dbTransaction = null;
            IDbConnection conn = null;
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                var product = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                // The statements are joined only by whitespace and sent as one command. They run
                // in this order: label text, then clear, then set.
                strSql.Append("update TB_Option_Code set Text='值'  where Code='Z9004' ");
                // The format string has no placeholders, so string.Format only returns its
                // argument; "Z" + 9 + "004" gives Z9004.
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='' where Code='Z" + 9 + "004'"));
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='Z" + 9 + "004' ", ToSqlText(url)));

                // The transaction opens only after the SQL is built. If anything earlier throws,
                // dbTransaction is still null and the catch skips the rollback.
                dbTransaction = db.GetTransaction();

                conn = dbTransaction.Connection;


                db.ExecuteNonQuery(dbTransaction, strSql.ToString());

                dbTransaction.Commit();

                return true;

            }
            catch (Exception ex)
            {

                // Any error from the rollback is swallowed, so the original exception is still the
                // one that gets logged and reported.
                try
                {
                    if (dbTransaction != null)
                    {
                        dbTransaction.Rollback();
                    }
                }
                catch
                {

                }
                // The message is whatever the logging call returns, not the raw exception text.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("联动配置出现了异常！", "打开子机分支联动设置出现异常！" + "\r\n" + ex.ToString());
                return false;
            }
            finally
            {
                // This runs after both the success return and the failure return. conn and
                // dbTransaction are still null here if GetTransaction threw.
                Business.GlobalHelper.DestroyTrans(conn, dbTransaction);
            }
        }

        /// <summary>
        /// Clears the branch settings without an explicit transaction. The product type picks the
        /// statement set, and RestaurantCloud returns true without touching the database.
        /// </summary>
        public bool Close(ref string message)
        {
            try
            {
                var db = GlobalHelper._Global.GetDBHelper(); 
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                var product = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                if (product == Tiger.Utility.Product.ProductType.RestaurantOcx)
                {
                    // Reads the current Z9004 label text so the last statement can write the same
                    // text back. A null result becomes an empty string, so the label is then set
                    // to ''.
                    var res = db.ExecuteScalar("select Text from TB_Option_Code where Code='Z9004' limit 1");
                    string v = "";

                    if (res != null)
                    {
                        v = res.ToString();
                    }
                    else
                    {
                        v = "";
                    }

                    strSql.Append(" ");
                    strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='' where Code='Z" + 9 + "004'"));
                    // In this branch the statements are separated by semicolons; the other branch
                    // separates them only with spaces.
                    strSql.Append(";update TB_OptionCode_Location set Code_Value='0'");
                    strSql.Append(" where Code='Z9002'");
                    strSql.Append(";");
                    strSql.Append(" ");
                    // Z9003 is the code GetDatabaseSettingInfo maps to BranchMiddleWareUrl, so
                    // after Close that field loads as an empty string.
                    strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='' where Code='Z" + 9 + "003'"));
                    strSql.Append(" ");
                    // The saved label is escaped before it goes back in. For example, a label A'B
                    // becomes A''B in the SQL and is stored again as A'B.
                    strSql.Append(";update TB_Option_Code set Text='" + ToSqlText(v) + "' where Code='Z" + 9 + "004'");
                }
                else if (product == Tiger.Utility.Product.ProductType.RestaurantCloud)
                {
                    return true;
                }
                else
                {
                    // Same sequence as the RestaurantOcx branch, but the label query has no row
                    // limit clause.
                    var res = db.ExecuteScalar("select Text from TB_Option_Code where Code='Z9004'");
                    string v = "";

                    if (res != null)
                    {
                        v = res.ToString();
                    }
                    else
                    {
                        v = "";
                    }

                    strSql.Append(" ");
                    strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='' where Code='Z" + 9 + "004'"));
                    // Setting Z9002 to '0' makes IsOpenBranch load as false, because
                    // GetDatabaseSettingInfo treats only "1" as true.
                    strSql.Append(" update TB_OptionCode_Location set Code_Value='0'");
                    strSql.Append(" where Code='Z9002'");
                    strSql.Append(" ");
                    strSql.Append(" ");
                    strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='' where Code='Z" + 9 + "003'"));
                    strSql.Append(" ");
                    strSql.Append(string.Format("update TB_Option_Code set Text='{0}' where Code='Z" + 9 + "004'", ToSqlText(v)));
                }

                // The message is set only after this call returns without throwing.
                db.ExecuteNonQuery(strSql.ToString());

                message = "关闭了子机分支联动设置！";

                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this returns the raw exception text and writes nothing
                // to the error log.
                message = ex.ToString();
                return false;
            }

        }

        /// <summary>
        /// umpay is assigned before the try block, so the caller always gets an object. On a false
        /// return it may be only partly filled, holding whatever rows were read before the
        /// exception.
        /// </summary>
        public bool GetDatabaseSettingInfo(out Models.OpenToolInfo.UMPaySettingInfo umpay, ref string message)
        {
            umpay = new Models.OpenToolInfo.UMPaySettingInfo();
            try
            {
                // These are the defaults. UTF-8 stays unless a 10004 row overrides it, and each
                // URL falls back to GetSysOptionValue with "" as the default.
                umpay.Encoding = System.Text.Encoding.UTF8;
                umpay.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("Z6001", "");
                umpay.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("Z9003", "").Replace("http://", "");

                string sql = "";
                var product = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // LIKE '100%' matches 10001 through 10014 and any other code starting with 100.
                // Codes with no case in the switch are ignored, and if the same code appears in
                // more than one row, the last row read wins.
                sql = "select Code,Code_Value from TB_OptionCode_Location where Code like '100%' or Code in ('Z6001','Z9002','Z9003') ";

                var dt = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql).Tables[0];

                foreach (DataRow dr in dt.Rows)
                {
                    // The code is trimmed so that padded values, such as those from a fixed-width
                    // column, still match the case labels.
                    string code = dr["Code"].ToString().Trim();
                    switch (code)
                    {
                        case "Z6001":
                            umpay.MiddleWareUrl = dr["Code_Value"].ToString().Trim().Replace("http://", "").Replace("https://", "");
                            break;
                        case "Z9003":
                            umpay.BranchMiddleWareUrl = dr["Code_Value"].ToString().Trim().Replace("http://", "").Replace("https://", "");
                            break;
                        case "Z9002":
                            umpay.IsOpenBranch = dr["Code_Value"].ToString().Trim() == "1";
                            break;
                        case "10001":
                            umpay.Type = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10002":
                            umpay.MerchantId = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10003":
                            umpay.DataKey = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10004":
                            // GetEncoding throws on an unknown name. The catch then returns false
                            // and leaves the object partly filled.
                            umpay.Encoding = System.Text.Encoding.GetEncoding(dr["Code_Value"].ToString().Trim());
                            break;
                        case "10005":
                            // int.Parse accepts leading and trailing spaces but throws on empty or
                            // non-numeric text, which is caught below.
                            umpay.WaitTime = int.Parse(dr["Code_Value"].ToString());
                            break;
                        case "10006":
                            umpay.PrivateKeyPath = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10007":
                            umpay.PublicKeyPath = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10008":
                            umpay.MainUrl = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10009":
                            umpay.GetDetailUrl = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10010":
                            umpay.SubmitOrderPayCode = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10011":
                            umpay.QueryOrderCode = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10012":
                            umpay.RefundOrderCode = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10013":
                            umpay.ReverseOrderCode = dr["Code_Value"].ToString().Trim();
                            break;
                        case "10014":
                            umpay.Channel = dr["Code_Value"].ToString().Trim();
                            break;


                    }


                }

                return true;



            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("联动配置出现了异常！", "获取了页面资料出现异常！" + ex.ToString());
                return false;
            }


        }


        /// <summary>
        /// The method first runs BranchOpen when branch mode is on. It then writes every setting as
        /// a label update followed by a value update, and runs the whole batch in one transaction.
        /// </summary>
        public bool SaveSetting(Models.OpenToolInfo.UMPaySettingInfo umpay, ref string message)
        {
            MSSqlDbExecutor db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction dbTransaction = null;
            IDbConnection conn = null;
            try
            {
                if (umpay.IsOpenBranch)
                {
                    // BranchOpen commits separately. If it fails, its message is returned and
                    // nothing else is written.
                    if (!BranchOpen(umpay.BranchMiddleWareUrl, ref message))
                    {
                        return false;
                    }
                }

                System.Text.StringBuilder strSql = new System.Text.StringBuilder();

                // Every code gets the same label text. The values are escaped with ToSqlText
                // except for the encoding name, the wait time and the 1/0 flag.
                strSql.Append("update TB_Option_Code set Text='值'  where Code='Z6001'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='Z6001'", ToSqlText(umpay.MiddleWareUrl)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10001'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10001'", ToSqlText(umpay.Type)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10002'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10002'", ToSqlText(umpay.MerchantId)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10003'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10003'", ToSqlText(umpay.DataKey)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10004'");
                strSql.Append(" ");
                // BodyName is what GetDatabaseSettingInfo later passes to GetEncoding; for UTF-8
                // it is "utf-8", so the value round-trips.
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10004'", umpay.Encoding.BodyName));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10005'");
                strSql.Append(" ");
                // The wait time is written as a plain integer so that int.Parse can read it back;
                // for example, 30 is stored as '30'.
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10005'", umpay.WaitTime));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10006'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10006'", ToSqlText(umpay.PrivateKeyPath)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10007'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10007'", ToSqlText(umpay.PublicKeyPath)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10008'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10008'", ToSqlText(umpay.MainUrl)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10009'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10009'", ToSqlText(umpay.GetDetailUrl)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10010'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10010'", ToSqlText(umpay.SubmitOrderPayCode)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10011'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10011'", ToSqlText(umpay.QueryOrderCode)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10012'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10012'", ToSqlText(umpay.RefundOrderCode)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10013'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10013'", ToSqlText(umpay.ReverseOrderCode)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='10014'");
                strSql.Append(" ");
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='10014'", ToSqlText(umpay.Channel)));

                strSql.Append("update TB_Option_Code set Text='值'  where Code='Z9002'");
                strSql.Append(" ");
                // true is stored as 1 and false as 0, matching the == "1" check when the settings
                // are loaded.
                strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='Z9002'", (umpay.IsOpenBranch ? 1 : 0)));

                // The Z9003 label is always updated, but its value only when branch mode is on.
                // When it is off, the stored branch URL keeps its earlier value.
                strSql.Append("update TB_Option_Code set Text='值'  where Code='Z9003'");
                if (umpay.IsOpenBranch)
                {
                    strSql.Append(" ");
                    strSql.Append(string.Format("update TB_OptionCode_Location set Code_Value='{0}' where Code='Z9003'", ToSqlText(umpay.BranchMiddleWareUrl)));
                }

                strSql.Append(" update TB_Option_Code set Text='");
                strSql.Append("值");
                strSql.Append("' where Code='Z9005'");
                // The Z9005 and Z9006 values are cleared on every save. GetDatabaseSettingInfo
                // does not read either code.
                strSql.Append(" update TB_OptionCode_Location set Code_Value='' where Code='Z9005'");
                strSql.Append(" ");
                strSql.Append(" update TB_Option_Code set Text='");
                strSql.Append("值");
                strSql.Append("' where Code='Z9006' update TB_OptionCode_Location set Code_Value='' where Code='Z9006'");
                strSql.Append(" ");
                strSql.Append(" ");

                // The transaction opens only after the SQL is built and after BranchOpen has
                // finished with its own transaction.
                dbTransaction = db.GetTransaction();

                conn = dbTransaction.Connection;


                db.ExecuteNonQuery(dbTransaction, strSql.ToString());
                // The message is set before the commit. If the commit throws, the catch replaces
                // it with the logged error.
                message = "保存了联动资料！";
                dbTransaction.Commit();

                return true;


            }

            catch (Exception ex)
            {
                try
                {
                    if (dbTransaction != null)
                    {
                        dbTransaction.Rollback();
                    }
                }
                catch
                {

                }

                // As in BranchOpen, the message is the return value of the logging call.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("联动配置出现了异常！", "联动配置保存出现了异常！" + ex.ToString());

                return false;
            }
            finally
            {
                // This runs on every exit, including the early return after BranchOpen fails, when
                // both arguments are still null.
                Business.GlobalHelper.DestroyTrans(conn, dbTransaction);
            }

        }
    }
}
