using System.Data;
using Dapper;

namespace Ixdenex.MiddleWare.Business.DBAccessHelper
{
    /// <summary>
    /// Dapper calls on an open or closed connection.
    /// </summary>
    public static class DapperHelper
    {
        public static object ExecuteScalar(IDbConnection cn, string sql, object param)
        {
            return cn.ExecuteScalar(sql, param);
        }
    }
}
