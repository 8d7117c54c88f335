using System;
using System.Configuration;
using System.Data;
using System.Linq;
using Tiger.Utility.NetDbOperator;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// Members the middleware service and window call on GlobalHelper: queries on a connection of
    /// their own that run a bare name as a stored procedure, and the few settings and notices the callers read from it.
    /// </summary>
    public partial class GlobalHelper
    {
        /// <summary>
        /// The GlobalHelper the program made last (the service's or the window's), for the code
        /// that reaches it through this class rather than through its own GlobalHelper.
        /// </summary>
        public static GlobalHelper _Global;

        /// <summary>
        /// Title of the error-log entries its callers write; none is set, so they go untitled.
        /// </summary>
        public string ExecFuncCode = "";

        /// <summary>
        /// A new connection, already open.
        /// </summary>
        public IDbConnection OpenConnection()
        {
            IDbConnection cn = GetDBHelper().GetConnection();
            cn.Open();
            return cn;
        }

        // ---- queries on a connection of their own, opened and closed here: a bare name (no
        // blank in it) runs as a stored procedure, anything else as SQL text, as the executor's
        // calls on a caller's connection do
        public DataSet GetDataSet(string sql, params IDbDataParameter[] parameters)
        {
            using (IDbConnection cn = GetDBHelper().GetConnection())
            {
                return GetDBHelper().ExecuteDataSet(cn, sql, parameters);
            }
        }

        public object GetSingle(string sql, params IDbDataParameter[] parameters)
        {
            using (IDbConnection cn = GetDBHelper().GetConnection())
            {
                return GetDBHelper().ExecuteScalar(cn, sql, parameters);
            }
        }

        public int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters)
        {
            using (IDbConnection cn = GetDBHelper().GetConnection())
            {
                return GetDBHelper().ExecuteNonQuery(cn, sql, parameters);
            }
        }

        /// <summary>
        /// Called by the window once it has saved the Alipay settings ("更新缓存"): nothing keeps
        /// them in memory, so there is nothing to reload.
        /// </summary>
        public void LoadAlipaySetting()
        {
        }

        /// <summary>
        /// The served products' descriptions and settings, as the cloud pay screen reads them.
        /// </summary>
        public ProductSettings ProductSettings { get { return new ProductSettings(); } }

        /// <summary>
        /// The refund gateway's settings (LeShua refunds post to its NatPath), read from the
        /// configuration file.
        /// </summary>
        public RTConfig _RTConfig { get { return new RTConfig { NatPath = ConfigurationManager.AppSettings["NatPath"] ?? "" }; } }

        /// <summary>
        /// A handler that holds one connection of the middleware database for a run of readers.
        /// </summary>
        public IDataExecutor CreateCommonHandler() { return new ConnectionHandler(GetDBHelper().GetConnection()); }

        /// <summary>
        /// The rows of a named setting in the given state. Its body is not part of this source and its
        /// caller (TigerEleHelper.UploadPrice) doesn't show the table it reads, so it fails naming
        /// itself; the caller catches it.
        /// </summary>
        public EnumerableRowCollection<DataRow> EnumerableRowCollection(string settingName, string state)
        {
            throw new NotSupportedException("GlobalHelper.EnumerableRowCollection");
        }
    }

    /// <summary>
    /// A product's description (its name in the product list) and its settings (appSettings).
    /// </summary>
    public class ProductSettings
    {
        public string GetProductDesc(ProductType productType)
        {
            ProductInfo product = ProductUtility.GetAllProducts().FirstOrDefault(p => p.ProductType == productType);
            return product == null ? "" : product.ProductName;
        }

        public string GetProductConfig(ProductType productType, string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }
    }

    /// <summary>
    /// Settings of the refund gateway, as GlobalHelper._RTConfig reads them.
    /// </summary>
    public class RTConfig
    {
        /// <summary>
        /// The refund request's path on the gateway (the "NatPath" appSetting).
        /// </summary>
        public string NatPath;
    }

    /// <summary>
    /// One connection, opened by NewConnection and closed with the handler.
    /// </summary>
    internal class ConnectionHandler : IDataExecutor
    {
        public ConnectionHandler(IDbConnection connection)
        {
            Connection = connection;
        }

        public IDbConnection Connection { get; private set; }

        public void NewConnection()
        {
            if (Connection.State == ConnectionState.Closed)
            {
                Connection.Open();
            }
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
