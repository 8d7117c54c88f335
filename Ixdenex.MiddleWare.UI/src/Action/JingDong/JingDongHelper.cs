/*
 * Reads and writes the sync settings for the JingDong mini-program order feed in the shared
 * database, and turns that sync off. The settings live as rows of Miniprogram_shopping_order keyed
 * by name, plus an alanServerClose flag in miniServerInfo. All access goes through GlobalHelper's
 * database helper, and the branch taken depends on the configured product type. Callers reach one
 * shared instance through _JingDongHelper.
 */
using System;
using System.Text;

using Ixdenex.MiddleWare.Business;
using Tiger.Utility;
using Ixdenex.Global;
using Product = Tiger.Utility.Product;
using System.Data;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    internal class JingDongHelper
    {
        /// <summary>
        /// Replaced by Reload, so code that holds the old reference keeps using it while
        /// _JingDongHelper returns the new one.
        /// </summary>
        private static JingDongHelper jdHelper = new JingDongHelper();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Reload()
        {
            jdHelper = new JingDongHelper();
        }
        public static JingDongHelper _JingDongHelper
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return JingDongHelper.jdHelper; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Close(ref string message)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // GoldenHouse closes sync by raising alanServerClose. CdGoldenHouse returns true
                // without touching the database. Every other type clears auto_load on the order
                // row, which GetDatabaseInfo then reads back as auto_sync false.
                if (productType == Product.ProductType.GoldenHouse)
                {
                    sql.Append("update miniServerInfo set alanServerClose=1");
                }
                else if (productType == Product.ProductType.CdGoldenHouse)
                {
                    return true;
                }
                else
                {
                    sql.Append("update Miniprogram_shopping_order set auto_load=0 where name='Miniprogram_shopping_order'");
                }
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql.ToString(), null);
                message = "当前软件版本，不支持此功能！";
            }
            catch (Exception ex)
            {
                // Returns the full exception text, not a database log entry as the other methods
                // do.
                message = ex.ToString();
                return false;
            }
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetDatabaseInfo(ref bool auto_sync,ref int sync_time ,ref string message)
        {
            try
            {
                string sql = "";
                Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (productType == Product.ProductType.GoldenHouse)
                {
                    throw new Exception("获取同步参数失败,当前软件版不支持此功能！");
                }
                else
                {
                    sql = "select * from Miniprogram_shopping_order";
                    DataSet msdbDataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null);
                    // Rows are matched by trimmed name. If a row is missing, its ref parameter
                    // keeps the caller's value, and other names are ignored.
                    foreach (DataRow dr in msdbDataSet.Tables[0].Rows)
                    {
                        string name = dr["name"].ToString().Trim();
                        if (name == "Miniprogram_shopping_order")
                        {
                            // Only the exact text "1" counts as on; "0", "2" or an empty value all
                            // give false.
                            auto_sync = dr["auto_load"].ToString() == "1" ? true : false;
                            continue;
                        }
                        if (name == "Miniprogram_shopping_order_detail")
                        {
                            // The detail row's auto_load holds a number rather than a flag.
                            // Non-numeric text makes int.Parse throw, which is logged and makes
                            // the method return false.
                            sync_time = int.Parse(dr["auto_load"].ToString()); 
                            continue;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("JingDongHelper", "获取同步参数失败" + System.Environment.NewLine + ex.ToString());
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveSetting(bool auto_sync,int sync_time,ref string message)
        {
            IDbTransaction msdbTrans = null;
            IDbConnection msdbTransConn = null;
            // The cast happens before the try, so a helper of another type throws to the caller
            // instead of returning false.
            Tiger.Utility.DbAccess.MSSqlDbExecutor helper = (Tiger.Utility.DbAccess.MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            try
            {
                StringBuilder sql = new StringBuilder();
                Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (productType == Product.ProductType.GoldenHouse)
                {
                    throw new Exception("获取同步参数失败,当前软件版不支持此功能！");
                }
                else
                {
                    // Three updates go as one command text in one transaction, so they apply
                    // together or not at all. For example, auto_sync true and sync_time 30 give
                    // alanServerClose=0, order auto_load=1 and detail auto_load=30, which undoes
                    // Close for the non-GoldenHouse case.
                    sql.Append("update miniServerInfo ");
                    sql.Append("set ");
                    sql.Append(string.Format("alanServerClose={0} ", "0"));
                    sql.Append("update Miniprogram_shopping_order ");
                    sql.Append("set ");
                    sql.Append(string.Format("auto_load={0} where name='Miniprogram_shopping_order' ", auto_sync ? "1" : "0"));
                    sql.Append("update Miniprogram_shopping_order ");
                    sql.Append("set ");
                    sql.Append(string.Format("auto_load={0} where name='Miniprogram_shopping_order_detail'",sync_time));
                    msdbTrans = helper.GetTransaction();
                    // The connection is captured before execution so finally can release it even
                    // if the transaction fails.
                    msdbTransConn = msdbTrans.Connection;
                    helper.ExecuteNonQuery(msdbTrans, sql.ToString(), null);
                    message = "保存成功";
                    msdbTrans.Commit();

                }
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    if (msdbTrans != null)
                    {
                        msdbTrans.Rollback();
                    }
                }
                catch
                {
                }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("JingDongHelper", "保存失败" + System.Environment.NewLine + ex.ToString());

                return false;
            }
            finally
            {
                // Both values can still be null here when the GoldenHouse throw ran before a
                // transaction was opened.
                Business.GlobalHelper.DestroyTrans(msdbTransConn, msdbTrans);
            }
        }

    }
}
