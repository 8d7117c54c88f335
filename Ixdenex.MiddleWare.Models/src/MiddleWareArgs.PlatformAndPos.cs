using System.Data;
using System.Data.SqlClient;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The settings and jobs the middleware service and window call beside those in
    /// MiddleWareArgs.cs.
    /// </summary>
    public partial class MiddleWareArgs
    {
        /// <summary>
        /// Kind of the middleware database, by the name a DatabaseType enum gives it: the settings
        /// name a SQL Server (GetPosMainCon opens it with SqlConnection).
        /// </summary>
        public string DBType { get { return "MSSQL"; } }

        // Settings of the platform clients, read from the configuration file (appSettings) by
        // GlobalHelper.ReLoadServiceArgs under the same names.
        public string WebApiUrl { get; set; }
        public string DouyinCouponServiceUrl { get; set; }
        public string ApiToken { get; set; }
        public string DataCenterCode { get; set; }
        public string ServiceId { get; set; }
        public string OrgId { get; set; }
        /// <summary>
        /// The app's port the cloud pay page of the window posts through (the path after the
        /// local transfer port), from appSettings as the others.
        /// </summary>
        public string user_prefer_appPort { get; set; }

        /// <summary>
        /// The settings the window's coupon plan screen reads the product's serial number through.
        /// </summary>
        public AppConfigArgs getAppConfigArgs() { return new AppConfigArgs(this); }

        /// <summary>
        /// A new, closed connection to the store's (POS) database these settings name.
        /// </summary>
        public IDbConnection GetPosMainCon()
        {
            return new SqlConnection(new SqlConnectionStringBuilder
            {
                DataSource = DatabaseServer ?? "",
                InitialCatalog = SqlDbName ?? "",
                UserID = DatabaseUID ?? "",
                Password = DatabasePWD ?? ""
            }.ConnectionString);
        }

        /// <summary>
        /// Runs a query on the given connection, opening it when it is closed; the reader closes
        /// with the caller's using block, the connection with the caller's.
        /// </summary>
        public IDataReader ExecuteReader(IDbConnection connection, string sql, params IDbDataParameter[] parameters)
        {
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            if (parameters != null)
            {
                foreach (IDbDataParameter p in parameters)
                {
                    cmd.Parameters.Add(p);
                }
            }
            return cmd.ExecuteReader();
        }
    }

    /// <summary>
    /// The product's serial number as the settings name it (MiddleWareArgs.getAppConfigArgs).
    /// </summary>
    public class AppConfigArgs
    {
        private readonly MiddleWareArgs args;

        public AppConfigArgs(MiddleWareArgs args)
        {
            this.args = args;
        }

        /// <summary>
        /// The serial number given at the served product's installation, read from its database
        /// on the configured server; "" when it cannot be read.
        /// </summary>
        public string getSerialNoAsync()
        {
            return args.Product == null ? "" : ProductUtility.GetProductSerialNo(args.DatabaseServer ?? "", args.Product);
        }
    }
}
