using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Business.DBAccessHelper;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Tiger.Utility.NetDbOperator;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// The other names the service (010) and the window (011) call the middleware database and
    /// the system options by. Each hands on to the connection that SetSqlConnection set, to
    /// GetDBHelper, or to GetSysOptionValue/SetSysOptionValue.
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

        public MiddleWareArgs MiddleWareArgs { get { return _MiddleWareArgs; } }

        public static implicit operator MSSqlDbExecutor(GlobalHelper global)
        {
            return global.GetExecutor();
        }

        // ---- the middleware database's connection string
        public static implicit operator string(GlobalHelper global)
        {
            return global.GetConnectionString();
        }

        public string ConnectInfo { get { return GetConnectionString(); } }
        public string ConnectionString { get { return GetConnectionString(); } }
        public string SqlConnection { get { return GetConnectionString(); } }
        public string _DbConSet { get { return GetConnectionString(); } }
        public string SoftwareProductVersion { get { return GetConnectionString(); } }
        public string Meituan_MiddlewareConnectionString { get { return GetConnectionString(); } }
        public string FullFileName { get { return GetConnectionString(); } }
        public string GetSaleDBConn() { return GetConnectionString(); }

        /// <summary>
        /// True when a connection can be opened on the given connection string.
        /// </summary>
        public bool OpenMachine(string connectionString)
        {
            return new MSSqlDbExecutor(connectionString).TestConnection();
        }

        /// <summary>
        /// The middleware database as the cloud functions reach it.
        /// </summary>
        public CloundDataBaseInfo _CloundDataBaseInfo { get { return new CloundDataBaseInfo { _SqlServerObj = GetExecutor() }; } }

        // ---- the executor
        public MiddleWareDbExecutor GetExecutor() { return new MiddleWareDbExecutor(GetConnectionString()); }
        public MiddleWareDbExecutor AccessManager { get { return GetExecutor(); } }
        public MiddleWareDbExecutor DataAccess { get { return GetExecutor(); } }
        public MiddleWareDbExecutor PosDb { get { return GetExecutor(); } }
        public MiddleWareDbExecutor ObjDal { get { return GetExecutor(); } }
        public MiddleWareDbExecutor DBhelper { get { return GetExecutor(); } }
        public MiddleWareDbExecutor DbHelper { get { return GetExecutor(); } }
        public MiddleWareDbExecutor DataBaseActionInstance { get { return GetExecutor(); } }
        public MiddleWareDbExecutor SqlHelper2 { get { return GetExecutor(); } }
        public MiddleWareDbExecutor Executor { get { return GetExecutor(); } }
        public MiddleWareDbExecutor DbExecutor { get { return GetExecutor(); } }
        public MiddleWareDbExecutor CreateProvider() { return GetExecutor(); }
        public MiddleWareDbExecutor SqlMerchantOfDbConnAndDapper() { return GetExecutor(); }
        public MiddleWareDbExecutor GetDB() { return GetExecutor(); }

        // ---- a new, closed connection (Dapper and the callers open it)
        public IDbConnection GetConnection() { return GetDBHelper().GetConnection(); }
        public IDbConnection CreateConnection() { return GetConnection(); }
        public IDbConnection GetConn() { return GetConnection(); }
        public IDbConnection GetDbConnection() { return GetConnection(); }
        public IDbConnection CreateIDbConnection() { return GetConnection(); }
        public IDbConnection GetCurConnection() { return GetConnection(); }
        public IDbConnection CreateDBSource() { return GetConnection(); }
        public IDbConnection CreateReadDbConnection() { return GetConnection(); }
        public IDbConnection GetMiddleWareConnection() { return GetConnection(); }

        /// <summary>
        /// A new connection, already open.
        /// </summary>
        public IDbConnection OpenConnection()
        {
            IDbConnection cn = GetConnection();
            cn.Open();
            return cn;
        }

        public IDbDataParameter CreateDbParameter(string name, object value)
        {
            return GetDBHelper().MakeInParam(name, value);
        }

        // ---- queries on a connection the caller holds
        public IDataReader ExecuteReader(IDbConnection cn, string sql, params IDbDataParameter[] parameters) { return OpenReader(cn, sql, parameters); }
        public IDataReader ExecReader(IDbConnection cn, string sql, params IDbDataParameter[] parameters) { return OpenReader(cn, sql, parameters); }
        public IDataReader ExecuteDataReader(IDbConnection cn, string sql, params IDbDataParameter[] parameters) { return OpenReader(cn, sql, parameters); }
        public IDataReader GetDataReader(IDbConnection cn, string sql, params IDbDataParameter[] parameters) { return OpenReader(cn, sql, parameters); }
        public DataSet ExecuteDataSet(IDbConnection cn, string sql, params IDbDataParameter[] parameters) { return GetExecutor().ExecuteDataSet(cn, sql, parameters); }
        public DataSet GetDataSet(IDbConnection cn, string sql, params IDbDataParameter[] parameters) { return GetExecutor().ExecuteDataSet(cn, sql, parameters); }

        // ---- queries on a connection of their own
        public DataSet GetDataSet(string sql, params IDbDataParameter[] parameters) { return Run(null, CommandTypeOf(sql), sql, parameters, Fill); }
        public DataSet Select(string sql, params IDbDataParameter[] parameters) { return GetDataSet(sql, parameters); }
        public DataSet SelectSql(string sql, params IDbDataParameter[] parameters) { return GetDataSet(sql, parameters); }
        public DataSet RetrieveAll_DataSet(string sql, params IDbDataParameter[] parameters) { return GetDataSet(sql, parameters); }
        public object GetSingle(string sql, params IDbDataParameter[] parameters) { return Run(null, CommandTypeOf(sql), sql, parameters, cmd => cmd.ExecuteScalar()); }
        public object ExecuteScalar(string sql, params IDbDataParameter[] parameters) { return GetSingle(sql, parameters); }
        public object RetrieveAll_Value(string sql, params IDbDataParameter[] parameters) { return GetSingle(sql, parameters); }
        public int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters) { return Run(null, CommandTypeOf(sql), sql, parameters, cmd => cmd.ExecuteNonQuery()); }
        public int Update(string sql, params IDbDataParameter[] parameters) { return ExecuteNonQuery(sql, parameters); }
        public int Execute(CommandType type, string sql, params IDbDataParameter[] parameters) { return Run(null, type, sql, parameters, cmd => cmd.ExecuteNonQuery()); }
        public int ExecteNonQuery(CommandType type, string sql, params IDbDataParameter[] parameters) { return Execute(type, sql, parameters); }

        // ---- inside a transaction the caller holds
        public int ExecuteNonQuery(IDbTransaction trans, string sql, params IDbDataParameter[] parameters) { return Run(trans, CommandTypeOf(sql), sql, parameters, cmd => cmd.ExecuteNonQuery()); }
        public object ExecuteScalar(IDbTransaction trans, string sql, params IDbDataParameter[] parameters) { return Run(trans, CommandTypeOf(sql), sql, parameters, cmd => cmd.ExecuteScalar()); }

        public void RollbackTransaction(IDbTransaction trans)
        {
            if (trans != null && trans.Connection != null)
            {
                trans.Rollback();
            }
        }

        public void RealeaseConnection(IDbConnection cn, IDbTransaction trans)
        {
            DestroyTrans(cn, trans);
        }

        // ---- system options
        public string GetValue(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string GetParamValue(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string GetConfig(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string GetConfigValue(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string GetLocalValue(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string GetSystemOptionValue(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string GetSysConfig(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string GetEntryValue(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string ReadConfig(string systemID, string defaultValue) { return GetSysOptionValue(systemID, defaultValue); }
        public string SetConfig(string systemID, string value) { return SetSysOptionValue(systemID, value); }
        public string SetSysConfig(string systemID, string value) { return SetSysOptionValue(systemID, value); }

        /// <summary>
        /// The error log, for the callers that write formatted entries to it.
        /// </summary>
        public FormatErrorLog _NLogger { get { return FormatErrorLog.Instance; } }

        /// <summary>
        /// The hotel (inn) code of the store, a system option.
        /// </summary>
        public string inn_code { get { return GetSysOptionValue("inn_code", ""); } }

        /// <summary>
        /// Number and name of the salesperson that platform orders are written off under when
        /// none is configured, system options.
        /// </summary>
        public string Robot_NO { get { return GetSysOptionValue("Robot_NO", ""); } }
        public string Robot_Name { get { return GetSysOptionValue("Robot_Name", ""); } }

        /// <summary>
        /// A system option by its number (as the window's Alipay settings read their defaults),
        /// converted to the caller's type; the default when it is unset.
        /// </summary>
        public T GetWebSettings<T>(int id, T defaultValue)
        {
            string value = GetSysOptionValue(id.ToString(), null);
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Raised when the window has saved the Alipay settings (LoadAlipaySetting), for the code
        /// that keeps them in memory to read them again.
        /// </summary>
        public static event EventHandler AlipaySettingChanged;

        /// <summary>
        /// Tells the holders of the Alipay settings that they changed; this class keeps none.
        /// </summary>
        public void LoadAlipaySetting()
        {
            EventHandler handler = AlipaySettingChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
        /// A SQL text configured under a name, a system option (the card-flow queries of the
        /// mobile pay read theirs so and extend it with their conditions).
        /// </summary>
        public string this[string name] { get { return GetSysOptionValue(name, ""); } }

        /// <summary>
        /// A handler that holds one connection of the middleware database for a run of readers.
        /// </summary>
        public IDataExecutor CreateCommonHandler() { return new ConnectionHandler(GetConnection()); }

        public IDataReader GetReader(IDataExecutor handler, string sql, params IDbDataParameter[] parameters) { return OpenReader(handler.Connection, sql, parameters); }

        /// <summary>
        /// The rows of a named setting in the given state. The first commit holds no body and its
        /// caller (TigerEleHelper.UploadPrice) doesn't show the table it reads, so it fails naming
        /// itself; the caller catches it.
        /// </summary>
        public EnumerableRowCollection<DataRow> EnumerableRowCollection(string settingName, string state)
        {
            throw new NotSupportedException("GlobalHelper.EnumerableRowCollection");
        }

        /// <summary>
        /// A bare name (no blank in it) is run as a stored procedure, anything else as SQL text,
        /// as the framework's ExecuteNonQueryTransaction does.
        /// </summary>
        private static CommandType CommandTypeOf(string sql)
        {
            return sql.Trim().IndexOfAny(new[] { ' ', '\t', '\r', '\n' }) < 0 ? CommandType.StoredProcedure : CommandType.Text;
        }

        internal static IDataReader OpenReader(IDbConnection cn, string sql, IDbDataParameter[] parameters)
        {
            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
            }
            return Prepare(cn, null, CommandTypeOf(sql), sql, parameters).ExecuteReader();
        }

        private T Run<T>(IDbTransaction trans, CommandType type, string sql, IDbDataParameter[] parameters, Func<IDbCommand, T> action)
        {
            if (trans != null)
            {
                return action(Prepare(trans.Connection, trans, type, sql, parameters));
            }
            using (IDbConnection cn = GetConnection())
            {
                cn.Open();
                return action(Prepare(cn, null, type, sql, parameters));
            }
        }

        private static IDbCommand Prepare(IDbConnection cn, IDbTransaction trans, CommandType type, string sql, IDbDataParameter[] parameters)
        {
            IDbCommand cmd = cn.CreateCommand();
            cmd.CommandText = sql.Trim();
            cmd.CommandType = type;
            cmd.Transaction = trans;
            if (parameters != null)
            {
                foreach (IDbDataParameter p in parameters)
                {
                    if (p == null)
                    {
                        continue;
                    }
                    if (p.Value == null)
                    {
                        p.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        private static DataSet Fill(IDbCommand cmd)
        {
            DataSet ds = new DataSet();
            new SqlDataAdapter((SqlCommand)cmd).Fill(ds);
            return ds;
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

    /// <summary>
    /// The middleware database's executor, as GlobalHelper._CloundDataBaseInfo hands it out.
    /// </summary>
    public class CloundDataBaseInfo
    {
        public MSSqlDbExecutor _SqlServerObj;
    }

    /// <summary>
    /// Writes formatted entries to the error log (LogService.Logger.WriteErrorLog).
    /// </summary>
    public class FormatErrorLog
    {
        public static readonly FormatErrorLog Instance = new FormatErrorLog();

        public void ErrorFormat(string format, params object[] args)
        {
            LogService.Logger.WriteErrorLog("", string.Format(format, args));
        }
    }
}
