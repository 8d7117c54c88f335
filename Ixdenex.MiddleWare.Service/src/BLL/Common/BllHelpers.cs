using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

// Small helpers that the BLL files call by these names, with only the members they call.
namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>Text of a database or form value: null and DBNull give "".</summary>
    public static class StringHelper
    {
        public static string ConvertToStr(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        /// <summary>
        /// Text of a language key. This source ships no language table, so the key stands for itself.
        /// </summary>
        public static string GetLangValue(string key)
        {
            return key;
        }
    }

    public static class CheckHelper
    {
        public static bool IsDBNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        public static bool IsDBNullOrEmpty(object value)
        {
            return IsDBNull(value) || value.ToString().Trim().Length == 0;
        }
    }

    public static class GDbValues
    {
        public static string GetString(object value)
        {
            return StringHelper.ConvertToStr(value).Trim();
        }
    }

    public static class GlobalTools
    {
        /// <summary>Pads text on the left with pad up to length characters (never cuts).</summary>
        public static string pad_left(string text, int length, string pad)
        {
            text = text ?? "";
            if (string.IsNullOrEmpty(pad))
            {
                return text;
            }
            var sb = new StringBuilder();
            while (sb.Length + text.Length < length)
            {
                sb.Append(pad);
            }
            return sb.ToString(0, Math.Max(0, length - text.Length)) + text;
        }
    }

    public static class DateRangeUtil
    {
        /// <summary>Date and time as the stored procedures take it: yyyy-MM-dd HH:mm:ss.</summary>
        public static string ToString2(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    public static class ConvertJson
    {
        /// <summary>UTF-8 JSON of the value.</summary>
        public static byte[] Serialize(object value)
        {
            return Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(value));
        }
    }

    /// <summary>State numbers of the LeShua results (0 paying, 1 paid, 2 failed, as the
    /// helpers' literal states; -1 no usable answer; 4 unknown).</summary>
    public enum LesHuaPayState
    {
        Failed2 = -1,
        Waitting = 0,
        Success = 1,
        Failed1 = 2,
        Unknown = 4
    }

    /// <summary>State numbers of a refund/cancel result, on the same scale.</summary>
    public enum StateType
    {
        Unknown = -1,
        WithDrawing = 0,
        WithDrawed = 1,
        WithDrawFail = 2,
        WithDrawAbnormal = 4
    }
}

namespace Ixdenex.MiddleWare.Service.BLL.DapperORM
{
    /// <summary>SQL Server access by connection string, as ElementaryHelper calls it.</summary>
    public static class DapperDbHelper
    {
        public static IDbConnection SQLDbConnection(string connectionString)
        {
            var conn = new SqlConnection(connectionString);
            conn.Open();
            return conn;
        }

        /// <summary>Makes sure the session is open before the reads.</summary>
        public static void SetSessionParam(IDbConnection conn)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
        }

        public static IDataReader ExecuteSqlDataReader(string connectionString, IDbConnection conn, string sql, params SqlParameter[] parameters)
        {
            SetSessionParam(conn);
            var cmd = (SqlCommand)conn.CreateCommand();
            cmd.CommandText = sql;
            AddParameters(cmd, parameters);
            return cmd.ExecuteReader();
        }

        public static int ExecuteSql(string connectionString, string sql, params SqlParameter[] parameters)
        {
            using (var conn = SQLDbConnection(connectionString))
            using (var cmd = (SqlCommand)conn.CreateCommand())
            {
                cmd.CommandText = sql;
                AddParameters(cmd, parameters);
                return cmd.ExecuteNonQuery();
            }
        }

        private static void AddParameters(SqlCommand cmd, SqlParameter[] parameters)
        {
            if (parameters == null)
            {
                return;
            }
            foreach (var p in parameters)
            {
                if (p != null)
                {
                    cmd.Parameters.Add(p);
                }
            }
        }
    }
}
