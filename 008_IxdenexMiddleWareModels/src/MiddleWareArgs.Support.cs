using System;
using System.Data;
using System.Data.SqlClient;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The other names the service (010) and the window (011) read the settings by. Each hands on
    /// to the setting that MiddleWareArgs.cs holds; the settings form (FrmSvrSetting) shows the
    /// same value under both names.
    /// </summary>
    public partial class MiddleWareArgs
    {
        public string DatabaseServers { get { return DatabaseServer; } set { DatabaseServer = value; } }
        public string Database_Uid { get { return DatabaseUID; } set { DatabaseUID = value; } }
        public string Database_Pwd { get { return DatabasePWD; } set { DatabasePWD = value; } }
        public string DBName { get { return SqlDbName; } set { SqlDbName = value; } }
        public int MiddeleWarePort { get { return Port; } set { Port = value; } }
        /// <summary>
        /// The middleware port, as CloudPayTransformUtility takes it.
        /// </summary>
        public int SoftwareEdition { get { return Port; } }
        public bool EnableOmcService { get { return CheckServiceState; } set { CheckServiceState = value; } }
        public int OmcServiceCheckCount { get { return CheckServiceNumber; } set { CheckServiceNumber = value; } }
        public int OmcServiceCheckInterval { get { return CheckServiceTime; } set { CheckServiceTime = value; } }
        public bool EnablePlugin { get { return CheckServiceRunState; } set { CheckServiceRunState = value; } }
        public int PluginCheckInterval { get { return CheckServiceRunTime; } set { CheckServiceRunTime = value; } }
        public bool EnableSyncServerDataTime { get { return SyncDateTime; } set { SyncDateTime = value; } }
        public bool EnableMinRun { get { return MinRun; } set { MinRun = value; } }
        public bool _EnableAutoRestartSystem { get { return AutoReStartSystem; } set { AutoReStartSystem = value; } }
        public int _AutoRestartSystemTime { get { return AutoReStartSystemTime; } set { AutoReStartSystemTime = value; } }
        public bool _PayLog { get { return WritePayLog; } set { WritePayLog = value; } }
        public bool EnableHttpsTls { get { return HttpsTls; } set { HttpsTls = value; } }
        /// <summary>
        /// The TLS switch, as LeShua's refund post passes it (HttpHelper.PostWebRequest's httpsTls).
        /// </summary>
        public bool TimeOut { get { return HttpsTls; } }
        public int _ServerNetworkWave { get { return netwok_speed; } set { netwok_speed = value; } }
        public bool EnableItemImageService { get { return item_image_edit; } set { item_image_edit = value; } }
        public bool _EnableCheckDbIpAdrressBlack { get { return check_database_ip_black; } set { check_database_ip_black = value; } }
        public int _CheckDbIpAdrressTime { get { return check_database_ip_time; } set { check_database_ip_time = value; } }
        public int _CheckDatabaseIpNumber { get { return check_database_ip_number; } set { check_database_ip_number = value; } }
        public string FakeDatabasePorts { get { return fake_database_ports; } set { fake_database_ports = value; } }
        public string FakeDeskPorts { get { return fake_desk_ports; } set { fake_desk_ports = value; } }
        public bool EnableRunEShopPlugin { get { return run_eshop_plugin; } set { run_eshop_plugin = value; } }
        public bool EnableTldEditProceService { get { return balance_edit_price_service; } set { balance_edit_price_service = value; } }
        public int TldEditProceService_Port { get { return balance_edit_price_service_port; } set { balance_edit_price_service_port = value; } }

        // The served product's type, under the names its callers use.
        public ProductType ProductTypeMode { get { return ProductType; } }
        public ProductType _ProductType { get { return ProductType; } }
        public ProductType _MiddleWareSettings { get { return ProductType; } }
        public ProductType RalriTixbaseCode { get { return ProductType; } }
        public ProductType GetProductType() { return ProductType; }
        public ProductType ConvertToProductType() { return ProductType; }
        public ProductType GetLocalStore() { return ProductType; }
        public static ProductType GetProductType(MiddleWareArgs args) { return args.ProductType; }
        /// <summary>
        /// The served product's type as the "productType" setting holds it (its name, as
        /// GlobalHelper.SaveServiceOtherArgs writes it); ToProductType reads it back.
        /// </summary>
        public string productType { get { return ProductType.ToString(); } }
        public ProductInfo ProductArgs { get { return Product; } }
        /// <summary>
        /// The served product's type as a number (the product list's own numbering).
        /// </summary>
        public int ProductTypeValue { get { return (int)ProductType; } }
        /// <summary>
        /// Kind of the middleware database, by the name a DatabaseType enum gives it: the settings
        /// name a SQL Server (GetPosMainCon opens it with SqlConnection).
        /// </summary>
        public string DBType { get { return "MSSQL"; } }
        public ProductInfo GetProductInfo() { return Product; }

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
