/*
 * Runs SQL through a DbHelper and turns each answer or exception into an IxdenexResult, so the
 * public methods return a failure result instead of throwing. Each public method runs its call
 * inside try/catch, and Fail logs the SQL with the error. Table answers go through ConvertTable,
 * which picks the target shape from T by way of a Json.NET round trip. The procedure helpers build
 * an EXEC text with ProcedureCall and reuse ExecuteDataSet or ExecuteNonQuery. The paged overload
 * runs a second, count query with the same parameters to fill Total.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using Globals.Result;
using Ixdenex.DataAccessEx;
using Ixdenex.DataAccessEx.Common;
using Newtonsoft.Json;
using ObmeNia.Service.Tool;

namespace ObmeNia.Service.Utility
{
    /// <summary>
    /// Runs the requests' SQL on a DbHelper and wraps the answer in a result: a failure is
    /// logged and comes back as Result=false, ErrKey "SYS_EXCEPTION" and the error text.
    /// A table is handed on as a DataTable, a list of rows or the first row (null when none).
    /// </summary>
    public static class DataService
    {
        /// <summary>
        /// Fail puts this ErrKey on every result it builds from a caught exception.
        /// </summary>
        private const string ExceptionKey = "SYS_EXCEPTION";

        /// <summary>Keyed SQL texts of the stock check requests (appSettings of the same key).</summary>
        public static NameValueCollection INSERT_CHECK_NO_DETAIL_SQL => ConfigurationManager.AppSettings;
        public static NameValueCollection INSERT_CHECK_DETAIL_SQL => ConfigurationManager.AppSettings;
        public static NameValueCollection UPDATE_CHECK_DETAIL_SQL => ConfigurationManager.AppSettings;
        public static NameValueCollection GET_INITIALIZE_FLAG_SQL => ConfigurationManager.AppSettings;
        public static NameValueCollection GET_BASIC_DATA_SQL_2 => ConfigurationManager.AppSettings;

        /// <summary>Supplier query texts (appSettings of the same key).</summary>
        public static string SELECT_FIELD_SUP => SqlTexts.Get("SELECT_FIELD_SUP");
        public static string SELECT_SQL_SUP => SqlTexts.Get("SELECT_SQL_SUP");
        public static string FIELD_FOR_SORT_ITEM => SqlTexts.Get("FIELD_FOR_SORT_ITEM");

        public static IxdenexResult<T> GetDataForSql<T>(DbHelper dbHelper, string sql, params IDbDataParameter[] sqlParams)
        {
            try
            {
                // A conversion error, such as JSON that does not fit T, is caught below along with
                // database errors and also becomes a failure result.
                return new IxdenexResult<T>(ConvertTable<T>(dbHelper.ExecuteDataTable(sql, sqlParams)));
            }
            catch (Exception ex)
            {
                return Fail<T>("GetDataForSql", sql, ex);
            }
        }

        /// <summary>
        /// One page of a query built by SqlTextSelect (table, where, group, order, key column,
        /// columns, page size, page from 1), with the page totals in Total.
        /// </summary>
        public static IxdenexResult<T> GetDataForSql<T>(DbHelper dbHelper, string tableName, string whereSql, string groupSql, string orderSql, string uniKeyColumn, string[] columns, int pageSize, int page)
        {
            // It is declared outside the try so the catch can log the built text. If SqlTextSelect
            // throws first, sql is still null and the table name is logged in its place.
            string sql = null;
            try
            {
                System.Collections.Generic.List<DbParameter> dbParams;
                sql = new SqlTextSelect(DatabaseType.MSSQL, tableName, whereSql, groupSql, orderSql, uniKeyColumn, columns, pageSize, page).ToString(out dbParams);
                // With no parameters an empty array is passed rather than null. The same array is
                // reused for the count query below.
                IDbDataParameter[] sqlParams = dbParams == null ? new IDbDataParameter[0] : dbParams.Cast<IDbDataParameter>().ToArray();
                var result = new IxdenexResult<T>(ConvertTable<T>(dbHelper.ExecuteDataTable(sql, sqlParams)));
                string countSql = Utility.GetCountSql(" FROM " + tableName, whereSql, groupSql, pageSize);
                // An empty count text means no count query runs, and Total is not set here.
                if (countSql != "")
                {
                    object count = dbHelper.ExecuteScalar(countSql, sqlParams);
                    // A null or DBNull count is read as 0 before the page total is worked out. A
                    // count that Convert cannot read throws and is caught as a failure.
                    result.Total = Utility.GetTotal(page, pageSize, count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count));
                }
                return result;
            }
            catch (Exception ex)
            {
                return Fail<T>("GetDataForSql", sql ?? tableName, ex);
            }
        }

        public static IxdenexResult<int> ExecuteNonQuery(DbHelper dbHelper, string sql, params IDbDataParameter[] sqlParams)
        {
            try
            {
                return new IxdenexResult<int>(dbHelper.ExecuteNonQuery(sql, sqlParams));
            }
            catch (Exception ex)
            {
                return Fail<int>("ExecuteNonQuery", sql, ex);
            }
        }

        public static IxdenexResult<object> ExecuteScalar(DbHelper dbHelper, string sql, params IDbDataParameter[] sqlParams)
        {
            try
            {
                return new IxdenexResult<object>(dbHelper.ExecuteScalar(sql, sqlParams));
            }
            catch (Exception ex)
            {
                return Fail<object>("ExecuteScalar", sql, ex);
            }
        }

        public static IxdenexResult<T> ExecuteScalar<T>(DbHelper dbHelper, string sql, params IDbDataParameter[] sqlParams)
        {
            try
            {
                object value = dbHelper.ExecuteScalar(sql, sqlParams);
                // The nullable wrapper is removed before the conversion. For example, T = int? and
                // a long 5 from the database converts to int 5, then to int?. A null or DBNull
                // gives default(T): null for int? and 0 for int. A value that cannot convert, such
                // as "abc" to int, throws and is caught.
                return new IxdenexResult<T>(value == null || value == DBNull.Value ? default(T) : (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T)));
            }
            catch (Exception ex)
            {
                return Fail<T>("ExecuteScalar", sql, ex);
            }
        }

        public static IxdenexResult<DataSet> ExecuteDataSet(DbHelper dbHelper, string sql, params IDbDataParameter[] sqlParams)
        {
            try
            {
                return new IxdenexResult<DataSet>(dbHelper.ExecuteDataSet(sql, sqlParams));
            }
            catch (Exception ex)
            {
                return Fail<DataSet>("ExecuteDataSet", sql, ex);
            }
        }

        /// <summary>Runs a stored procedure with the given parameters and returns its tables.</summary>
        public static IxdenexResult<DataSet> ExecuteProcedureDataSet(DbHelper dbHelper, string procedureName, params IDbDataParameter[] sqlParams)
        {
            // One array feeds both the EXEC text, by name, and the command, so each @name in the
            // text binds to its own parameter.
            return ExecuteDataSet(dbHelper, ProcedureCall(procedureName, sqlParams), sqlParams);
        }

        public static IxdenexResult<int> ExecuteProcedureNonQuery(DbHelper dbHelper, string procedureName, params IDbDataParameter[] sqlParams)
        {
            return ExecuteNonQuery(dbHelper, ProcedureCall(procedureName, sqlParams), sqlParams);
        }

        /// <summary>EXEC text of a procedure call, each parameter passed by its own name.</summary>
        private static string ProcedureCall(string procedureName, IDbDataParameter[] sqlParams)
        {
            // Null parameters give "EXEC name " with no arguments.
            var names = (sqlParams ?? new IDbDataParameter[0]).Select(p =>
            {
                string n = p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName;
                // Direction is tested as bits: Output (2) and InputOutput (3) carry bit 2 and get
                // OUTPUT, while Input (1) does not.
                return n + "=" + n + ((p.Direction & ParameterDirection.Output) != 0 ? " OUTPUT" : "");
            });
            // Example: "p_get" with input "a" and output "@b" gives "EXEC p_get @a=@a,@b=@b
            // OUTPUT".
            return "EXEC " + procedureName + " " + string.Join(",", names);
        }

        private static T ConvertTable<T>(DataTable table)
        {
            // A DataTable is handed back as is, with no JSON round trip.
            if (typeof(T) == typeof(DataTable))
            {
                return (T)(object)table;
            }
            // Json.NET writes a DataTable as an array of row objects keyed by column name, and
            // both branches below read that array.
            string json = JsonConvert.SerializeObject(table);
            // String is left out because it is enumerable but cannot hold a row array. An empty
            // table gives an empty collection.
            if (typeof(IEnumerable).IsAssignableFrom(typeof(T)) && typeof(T) != typeof(string))
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            // When T is a single row and there are no rows, the result is default: null for
            // classes and 0 for numbers.
            if (table == null || table.Rows.Count == 0)
            {
                return default(T);
            }
            // Every row is deserialized and only the first is kept. For example, rows {"Id":1} and
            // {"Id":2} give a T with Id 1.
            return JsonConvert.DeserializeObject<T[]>(json)[0];
        }

        private static IxdenexResult<T> Fail<T>(string title, string sql, Exception ex)
        {
            Logs.Error(title, sql + " " + ex.Message);
            // The result carries false and the message, and its data stays at the default.
            return new IxdenexResult<T>(false, ex.Message) { ErrKey = ExceptionKey };
        }
    }
}
