using System.Data;
using System.Data.SqlClient;

namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    /// <summary>
    /// Queries of the restaurant (Ele) screens against the store database.
    /// </summary>
    internal static class ResturantHelper
    {
        /// <summary>
        /// Runs the given SQL text with its parameters on the middleware's database and returns
        /// every result set it selects.
        /// </summary>
        public static DataSet DataProcessingByStr(Business.GlobalHelper global, string sql, SqlParameter[] parameters)
        {
            return global.GetDBHelper().ExecuteDataSet(sql, parameters);
        }
    }
}
