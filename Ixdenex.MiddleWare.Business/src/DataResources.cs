using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// Query results handed to the clients as files (MiddleWare.GenerateCsvBySql): the rows of a
    /// query on the middleware database as comma-separated text that Excel opens, kept under the
    /// caller's key for the caller's number of minutes.
    /// </summary>
    public static class DataResources
    {
        private static readonly Dictionary<string, KeyValuePair<DateTime, byte[]>> cache = new Dictionary<string, KeyValuePair<DateTime, byte[]>>();

        /// <summary>
        /// The query's first table as CSV (UTF-8 with its byte-order mark, a header line of the
        /// column names, then one line a row). A key and a positive cacheMinutes keep the file,
        /// and the same key within that time gets the kept file without a new query.
        /// </summary>
        public static byte[] GenerateExcelBySql(string sql, string key, int cacheMinutes)
        {
            bool useCache = !string.IsNullOrEmpty(key) && cacheMinutes > 0;
            if (useCache)
            {
                lock (cache)
                {
                    KeyValuePair<DateTime, byte[]> kept;
                    if (cache.TryGetValue(key, out kept) && kept.Key > DateTime.Now)
                    {
                        return kept.Value;
                    }
                }
            }
            DataSet ds = GlobalHelper._Global.GetDataSet(sql);
            byte[] data = ToCsv(ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable());
            if (useCache)
            {
                lock (cache)
                {
                    cache[key] = new KeyValuePair<DateTime, byte[]>(DateTime.Now.AddMinutes(cacheMinutes), data);
                }
            }
            return data;
        }

        private static byte[] ToCsv(DataTable table)
        {
            StringBuilder sb = new StringBuilder();
            List<string> fields = new List<string>();
            foreach (DataColumn col in table.Columns)
            {
                fields.Add(Field(col.ColumnName));
            }
            sb.Append(string.Join(",", fields)).Append("\r\n");
            foreach (DataRow row in table.Rows)
            {
                fields.Clear();
                foreach (object value in row.ItemArray)
                {
                    fields.Add(Field(value == null || value is DBNull ? "" : Convert.ToString(value)));
                }
                sb.Append(string.Join(",", fields)).Append("\r\n");
            }
            Encoding utf8 = new UTF8Encoding(true);
            byte[] bom = utf8.GetPreamble();
            byte[] body = utf8.GetBytes(sb.ToString());
            byte[] data = new byte[bom.Length + body.Length];
            Buffer.BlockCopy(bom, 0, data, 0, bom.Length);
            Buffer.BlockCopy(body, 0, data, bom.Length, body.Length);
            return data;
        }

        /// <summary>
        /// A text with a comma, a quote or a line break is quoted, its quotes doubled.
        /// </summary>
        private static string Field(string text)
        {
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
