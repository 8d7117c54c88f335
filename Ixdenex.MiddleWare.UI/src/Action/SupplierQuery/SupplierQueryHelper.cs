/*
 * Reads, writes and removes the stored supplier query setting, and checks whether two required
 * system options exist. The table and columns used depend on the running product type. One shared
 * instance is reached through _SupplierQueryHelper, and Reload swaps in a fresh one, which drops
 * its _SupplierQuery value. The setting is stored as one string, the query address followed by
 * '^TRUE' or '^FALSE'; SaveAnalysisSetting writes that form and GetDatabaseSupplierQueryInfo
 * splits it back. Errors raised inside the try blocks are returned as false plus a message instead
 * of being thrown.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.TOBPService.Client;
using Tiger.Utility;
using Tiger.Utility.Product;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.SupplierQuery
{
    internal class SupplierQueryHelper
    {
        private  SupplierQueryHelper()
        {
        }
        /// <summary>
        /// Created once at type load; every caller shares this instance and its _SupplierQuery
        /// field until Reload replaces it.
        /// </summary>
        private static SupplierQueryHelper _supplierQueryHelper = new SupplierQueryHelper();
        public static SupplierQueryHelper _SupplierQueryHelper
        { get { return _supplierQueryHelper; } }
        public static void Reload()
        {
            _supplierQueryHelper = new SupplierQueryHelper();
        }

        /// <summary>
        /// Holds the TigerSupplierQueryInfo last saved by SaveAnalysisSetting; it is set only after
        /// a successful commit and is null on a fresh instance.
        /// </summary>
        public Object _SupplierQuery;
        /// <summary>
        /// 卸载供应商查询方式
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CloseSupplierQuery(ref string message)
        {
            bool closed = false;
            try
            {
                StringBuilder _sql = new StringBuilder();
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // TigerV3 keeps the setting in tiger_xmloption, and other non-V5 products keep it
                // in tiger_querylist_UTF8 under id -1; TigerV5 returns true at once, running no
                // delete and leaving message unchanged.
                switch (productType)
                {
                    case ProductType.TigerV3:
                        _sql.Append(@"delete tiger_xmloption where name=N'SupplierQueryInstance'");
                        break;
                    case ProductType.TigerV5:
                        return true;
                    default:
                        _sql.Append(@"delete tiger_querylist_UTF8 where id=-1");
                        break;
                }
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(_sql.ToString());
                message = @"供应商查询接口已卸载。";
                closed = true;
            }
            catch (Exception err)
            {
                // The full exception text is returned in message; nothing is logged here, unlike
                // the read and save methods.
                message = err.ToString();
                closed = false;
            }
            return closed;
        }
        public bool GetDatabaseSupplierQueryInfo(out TigerSupplierQueryInfo supplier, ref string message)
        {
            string SupplierQueryInstance;
            // Created before the try so the out parameter is always assigned; when no row matches
            // it comes back with default values and the method still returns true.
            supplier = new TigerSupplierQueryInfo();
            try
            {
                string sql_string = "";
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (productType == ProductType.TigerV3)
                {
                    sql_string = "select name QueryName, AttributeString SupplierQueryInstance from tiger_xmloption where name=N'SupplierQueryInstance'";
                }
                else
                {
                    sql_string = productType == ProductType.TigerV5
                        ? "select QueryName, QueryProc SupplierQueryInstance from tiger_querylist_new where id=-1 and QueryName=N'SupplierQueryInstance'"
                        : "select QueryName, QueryProc SupplierQueryInstance from tiger_querylist_UTF8 where id=-1 and QueryName=N'SupplierQueryInstance'";
                }
                foreach (DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql_string, null).Tables[0].Rows)
                {
                    string queryName = dr["QueryName"].ToString().Trim();
                    // Only rows whose name column is exactly the marker name are read; the
                    // SupplierQueryInstance column holds the saved value.
                    if (queryName != "SupplierQueryInstance")
                    {
                        continue;
                    }
                    SupplierQueryInstance = dr["SupplierQueryInstance"].ToString().Trim();
                    // Splits at '^': 'abc^TRUE' gives address 'abc' and webservice true, while a
                    // value with no '^' is used whole with webservice false. bool.Parse ignores
                    // case, so the saved '^FALSE' parses, but other text after '^' throws and the
                    // method returns false. If several rows match, the last one wins.
                    supplier.SupplierQueryUrl = SupplierQueryInstance.Contains("^") ? SupplierQueryInstance.Split('^')[0] : SupplierQueryInstance;
                    supplier.webservice = SupplierQueryInstance.Contains("^") ? bool.Parse(SupplierQueryInstance.Split('^')[1]) : false;
                }
                return true;
            }
            catch (Exception err)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("供应商查询", "重新计算库存失败：" + err.ToString());
                return false;
            }
        }

        public bool SaveAnalysisSetting(TigerSupplierQueryInfo supplier, ref string message)
        {
            MSSqlDbExecutor _conn = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction _trans = null;
            IDbConnection _tran_conn = null;
            try
            {
                StringBuilder _sql = new StringBuilder();
                string queryValue = supplier.SupplierQueryUrl + (supplier.webservice ? "^TRUE" : "^FALSE");
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // Each branch deletes any existing marker row before inserting one, so after a
                // commit exactly one row holds the value.
                switch (productType)
                {
                    case ProductType.TigerV3:
                        {
                            _sql.Append(@"delete from tiger_xmloption where name=N'SupplierQueryInstance'");
                            _sql.Append(@"insert into tiger_xmloption(name,AttributeString) values('SupplierQueryInstance',@SupplierQueryValue)");
                            break;
                        }
                    case ProductType.TigerV5:
                        {
                            _sql.Append(@"delete from tiger_querylist_new where id=-1 and QueryName=N'SupplierQueryInstance'");
                            _sql.Append(@"insert into tiger_querylist_new(id,QueryName,QueryProc,QueryProcParam,QueryCaption) values(-1,N'SupplierQueryInstance',@SupplierQueryValue,'',N'SupplierQueryInstance')");
                            break;
                        }
                    default:
                        {
                            _sql.Append(@"delete from tiger_querylist_UTF8 where id=-1 and QueryName=N'SupplierQueryInstance'");
                            _sql.Append(@"insert into tiger_querylist_UTF8(id,QueryName,QueryProc,QueryProcParam,QueryCaption) values(-1,N'SupplierQueryInstance',@SupplierQueryValue,'',N'SupplierQueryInstance')");
                            break;
                        }
                }
                // Delete and insert run together in this transaction, so a failed insert also
                // undoes the delete.
                _trans = _conn.GetTransaction();
                // Kept separately so the finally block can still pass the connection to
                // DestroyTrans after a commit or rollback.
                _tran_conn = _trans.Connection;
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(_trans, _sql.ToString(), new IDbDataParameter[] { new SqlParameter("@SupplierQueryValue", queryValue) });
                message = @"您的设置已保存。";
                _trans.Commit();
                // Updated only after Commit succeeds, so a failed save leaves the previous value
                // in place.
                _SupplierQuery = supplier;
                return true;
            }
            catch (Exception err)
            {
                // Rollback errors are swallowed so the original exception is the one that gets
                // logged.
                try { if (_trans != null) _trans.Rollback(); }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("供应商查询", "SaveAnalysisSetting保存失败：" + err.ToString());
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(_tran_conn, _trans);
            }
        }



        /// <summary>
        /// 检测信息为升级时候所用
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CheckSqlUpgrade(ref string message)
        {
            bool installed = false;
            try
            {
                // Both options default to '-1' when absent; a non-numeric value makes int.Parse
                // throw, and the exception text becomes the message.
                int max = int.Parse(GlobalHelper._Global.GetSysOptionValue(@"UseSQLServer", @"-1"));
                int _version = int.Parse(GlobalHelper._Global.GetSysOptionValue(@"ConfigVersion", @"-1"));
                // Either option missing gives the same not-installed message and false; only when
                // both are present does the method return true, leaving message unchanged.
                if (max == -1)
                {
                    message = @"未安装天店！";
                }
                else if (_version == -1)
                {
                    message = @"未安装天店！";
                }
                else
                {
                    installed = true;
                }
            }
            catch (Exception err)
            {
                message = err.ToString();
                installed = false;
            }
            return installed;
        }


    }
}
