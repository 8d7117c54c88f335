/*
 * Wraps a caller-supplied connection string in a new, unopened SqlConnection, which the caller
 * then opens and disposes.
 */
using System.Data.SqlClient;


namespace ObmeNia.Service.Utility
{
    using System.Web;

    public class DapperService
    {
        /// <summary>
        /// 创建当前数据访问接口实例
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SqlConnection CreateChannel(string connectionString)
        {
            // Each call returns a separate connection object; nothing is cached or shared between
            // calls.
            return new SqlConnection(connectionString);
        }
    }
}
